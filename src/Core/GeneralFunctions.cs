using System.Web;
using System.Web.Security;
using System.Web.UI;

namespace Cylaza.Mediware.CAS.Core
{
    public class GeneralFunctions
    {
        /// <summary>A request with no store counter in the session goes to the sign-in page and ends.</summary>
        public void CheckSession()
        {
            if (HttpContext.Current.Session["StoreCounter"] == null)
            {
                HttpContext.Current.Response.Redirect(FormsAuthentication.LoginUrl + "?ReturnUrl=" + HttpUtility.UrlEncode(HttpContext.Current.Request.RawUrl));
            }
        }

        /// <summary>Runs the script when the page loads, on full and on UpdatePanel postbacks.</summary>
        public void RunScript(Page page, string script)
        {
            ScriptManager.RegisterStartupScript(page, page.GetType(), script, script, true);
        }
    }
}
