namespace EvreTix.Components
{
    /// <summary>
    /// The site settings, read from the appSettings of Web.config.
    /// </summary>
    public static class SiteConfig
    {
        public static class SiteInfo
        {
            public static string SiteName
            {
                get { return System.Web.Configuration.WebConfigurationManager.AppSettings["SiteName"]; }
            }
        }

        public static class SiteOption
        {
            public static string ManageDir
            {
                get { return System.Web.Configuration.WebConfigurationManager.AppSettings["ManageDir"]; }
            }
        }

        /// <summary>
        /// The physical path of the site root, ending with a separator.
        /// </summary>
        public static string SiteMapath()
        {
            string root = System.Web.HttpRuntime.AppDomainAppPath;
            return root.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()) ? root : root + System.IO.Path.DirectorySeparatorChar;
        }
    }
}
