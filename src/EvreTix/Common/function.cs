namespace EvreTix.Common
{
    /// <summary>
    /// Helpers shared by the manage pages: the access rule, error output and new file names.
    /// </summary>
    public static class function
    {
        private static readonly System.Random random = new System.Random();

        /// <summary>
        /// The setting ManageAllowIP lists the client addresses let into the manage area, separated
        /// by commas. When it is set and the request's address is not in it, the request ends with
        /// an error message. Empty lets every address in.
        /// </summary>
        public static void AccessRule()
        {
            string allowed = System.Web.Configuration.WebConfigurationManager.AppSettings["ManageAllowIP"];
            if (string.IsNullOrEmpty(allowed))
            {
                return;
            }
            string address = System.Web.HttpContext.Current.Request.UserHostAddress;
            foreach (string ip in allowed.Split(','))
            {
                if (ip.Trim() == address)
                {
                    return;
                }
            }
            WriteErrMsg("您的IP地址不允许访问管理后台");
        }

        /// <summary>
        /// Writes the message as the whole response and ends the request.
        /// </summary>
        public static void WriteErrMsg(string msg)
        {
            System.Web.HttpResponse response = System.Web.HttpContext.Current.Response;
            response.Clear();
            response.Write("<html><head><meta charset=\"utf-8\" /><title>错误信息</title></head><body><div class=\"errmsg\">" + System.Web.HttpUtility.HtmlEncode(msg) + "</div></body></html>");
            response.End();
        }

        /// <summary>
        /// A new file name without extension: the time to the millisecond and a random part.
        /// </summary>
        public static string GetFileName()
        {
            lock (random)
            {
                return System.DateTime.Now.ToString("yyyyMMddHHmmssfff") + random.Next(1000, 10000).ToString();
            }
        }
    }
}
