namespace ASP
{
    /// <summary>
    /// The application class that the pages' ApplicationInstance property names; the site has no
    /// Global.asax, so it adds nothing to HttpApplication.
    /// </summary>
    public class global_asax : System.Web.HttpApplication
    {
    }
}
