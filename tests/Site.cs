using System.Diagnostics;
using System.Net;
using System.Text.RegularExpressions;

namespace GrnTests;

/// <summary>
/// One browser session on the running site: it keeps the last page and posts its form back as a
/// browser does, with the inputs, __VIEWSTATE, __EVENTVALIDATION and __EVENTTARGET.
/// </summary>
public class Site
{
    public const string Page = "/src/TemporaryGRN.aspx";
    readonly HttpClient client = new(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = new Uri("http://127.0.0.1:8080") };
    public HttpResponseMessage Response = null!;
    public string Html = "";

    public static Site SignedIn(string user, string store, string path = Page)
    {
        var site = new Site().Get("/stubs/Login.aspx?ReturnUrl=" + Uri.EscapeDataString(path));
        return site.Post(null, ("txtUserId", user), ("txtStoreCounter", store), ("btnLogin", "Sign in"));
    }

    public Site Get(string path) => Read(client.GetAsync(path).Result);

    /// <summary>Posts the form as a click on the target, with the given fields typed in.</summary>
    public Site Post(string? target, params (string Name, string Value)[] typed)
    {
        var fields = new Dictionary<string, string>();
        foreach (Match m in Regex.Matches(Html, "<input\\b[^>]*>"))
        {
            var a = Attributes(m.Value);
            string type = a.GetValueOrDefault("type", "text");
            if (!a.ContainsKey("name") || a.ContainsKey("disabled") || type is "button" or "submit" or "image") continue;
            if (type != "checkbox" || a.ContainsKey("checked")) fields[a["name"]] = a.GetValueOrDefault("value", "on");
        }
        foreach (Match m in Regex.Matches(Html, "<select\\b([^>]*)>(.*?)</select>", RegexOptions.Singleline))
        {
            var option = Regex.Match(m.Groups[2].Value, "<option selected=\"selected\" value=\"([^\"]*)\"|<option value=\"([^\"]*)\"");
            fields[Attributes(m.Groups[1].Value)["name"]] = option.Groups[1].Success ? option.Groups[1].Value : option.Groups[2].Value;
        }
        foreach (Match m in Regex.Matches(Html, "<textarea\\b([^>]*)>(.*?)</textarea>", RegexOptions.Singleline))
            fields[Attributes(m.Groups[1].Value)["name"]] = WebUtility.HtmlDecode(m.Groups[2].Value);
        fields["__EVENTTARGET"] = target ?? "";
        foreach (var (name, value) in typed) fields[name] = value;
        var action = new Uri(Response.RequestMessage!.RequestUri!, Attributes(Regex.Match(Html, "<form\\b[^>]*>").Value)["action"]);
        return Read(client.PostAsync(action, new FormUrlEncodedContent(fields)).Result);
    }

    /// <summary>The tag of the element with this id.</summary>
    public string Tag(string id) => Regex.Match(Html, "<[a-z]+\\b[^>]*\\bid=\"" + Regex.Escape(id) + "\"[^>]*>").Value;

    public string Value(string id) => Attributes(Tag(id)).GetValueOrDefault("value", "");

    public bool Disabled(string id) => Tag(id).Contains("disabled=\"disabled\"");

    /// <summary>The startup script the page runs when it loads.</summary>
    public string Script => Regex.Match(Html, "//<!\\[CDATA\\[\\s*([^\\n]*Sys.Application.initialize)").Groups[1].Value;

    /// <summary>Reads rows of the site's database through the mysql client.</summary>
    public static string Db(string sql)
    {
        var mysql = Process.Start(new ProcessStartInfo("mysql", ["-N", "pharmacy", "-e", sql]) { RedirectStandardOutput = true })!;
        string rows = mysql.StandardOutput.ReadToEnd();
        mysql.WaitForExit();
        return rows.Trim();
    }

    Site Read(HttpResponseMessage response)
    {
        Response = response;
        Html = response.Content.ReadAsStringAsync().Result;
        return this;
    }

    static Dictionary<string, string> Attributes(string tag) =>
        Regex.Matches(tag, "([\\w.$:-]+)=\"([^\"]*)\"").GroupBy(m => m.Groups[1].Value)
            .ToDictionary(g => g.Key, g => WebUtility.HtmlDecode(g.First().Groups[2].Value));
}
