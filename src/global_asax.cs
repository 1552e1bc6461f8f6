namespace ASP
{
    // The site's application class, named by the page's ApplicationInstance property.
    public class global_asax : System.Web.HttpApplication
    {
    }
}
