/*
 * Checks how the page builds a new receipt from the signed-in user and store, the hospital
 * settings and the user's rights. It also checks that a browser without a session is sent to sign
 * in and brought back.
 */
namespace GrnTests;

public class NewReceiptTests
{
    [Fact]
    public void User1AtStore1GetsTodaysReceiptWithTheNextNumberSettingsRightsAndGst()
    {
        var page = Site.SignedIn("1", "1");
        // Both date fields are compared with today's date in the dd/MM/yyyy form the page shows.
        string today = DateTime.Now.ToString("dd/MM/yyyy");
        Assert.Equal(today, page.Value("txtDate"));
        Assert.Equal(today, page.Value("txtDated"));
        Assert.Equal("105", page.Value("txtGrnNo"));
        // Hidden fields hand settings to the page's scripts, and the expected values pair by
        // position with the listed ids.
        Assert.Equal(["3", "2", "2", "M", "1.00", "Y"], new[] { "hidRateRount", "hidTotalDecimal", "hidQtyRound", "hidtaxCalcBased", "hidCesPercent", "HidSupplierBasedItem" }.Select(page.Value));
        Assert.False(page.Disabled("btnPrint") || page.Disabled("BtnConvert"));
        Assert.True(page.Disabled("btnDelete"));
        Assert.Contains("No offer item found", page.Html);
        Assert.DoesNotContain("class=\"item\"", page.Html);
        Assert.Equal(["Y", "32AABCC1234D1Z5", "Y"], new[] { "hidGST", "hidcgsttin", "hidigstin" }.Select(page.Value));
        Assert.NotEmpty(page.Tag("chkGstInterState"));
        Assert.NotEmpty(page.Tag("DivGSTtaxDisplay"));
        // The whole startup script is compared, so any change in its calls or their order fails
        // this check.
        Assert.Equal("SetdivBatchDetails();EnableGSTfields();EnableIGSTfields(); $('input[type=\"text\"]').attr('autocomplete', 'off'); Sys.Application.initialize", page.Script);
        Assert.Matches("<select name=\"ddlHospital\" id=\"ddlHospital\">\\s*<option value=\"1\">City Hospital</option>\\s*<option value=\"2\">Town Hospital</option>", page.Html);
        // Also checks that the jQuery file is served from node_modules.
        Assert.Equal(System.Net.HttpStatusCode.OK, page.Get("/node_modules/jquery/dist/jquery.min.js").Response.StatusCode);

        // With HON_DECIMAL cleared the page must still give 2 total decimals. The finally block
        // restores the seeded value for later tests.
        Site.Db("UPDATE hospital_settings SET HON_DECIMAL = NULL");
        try { Assert.Equal("2", Site.SignedIn("1", "1").Value("hidTotalDecimal")); }
        finally { Site.Db("UPDATE hospital_settings SET HON_DECIMAL = 2"); }
    }

    [Fact]
    public void WithoutASessionThePageSendsTheBrowserToSignInWhichReturnsToIt()
    {
        // Without a session the page redirects to the stub sign-in page. Signing in there returns
        // to the original query, receipt 1 in view mode, numbered 101.
        var site = new Site().Get(Site.Page + "?GrcSLNO=1&Edit=V");
        Assert.Equal("/stubs/Login.aspx", site.Response.RequestMessage!.RequestUri!.AbsolutePath);
        site.Post(null, ("txtUserId", "1"), ("txtStoreCounter", "1"), ("btnLogin", "Sign in"));
        Assert.Equal(Site.Page + "?GrcSLNO=1&Edit=V", site.Response.RequestMessage!.RequestUri!.PathAndQuery);
        Assert.Equal("101", site.Value("txtGrnNo"));
    }

    [Fact]
    public void User2AtStore2HasNoPrintOrConvertAndTaxOnPurchaseRateWithoutGst()
    {
        var page = Site.SignedIn("2", "2");
        // The value 1 matches what getGrnNo returns for a store with no temp_grn rows, where
        // IFNULL turns the missing maximum into 0.
        Assert.Equal("1", page.Value("txtGrnNo"));
        Assert.True(page.Disabled("btnPrint") && page.Disabled("BtnConvert"));
        Assert.Equal(["P", "N", "N"], new[] { "hidtaxCalcBased", "HidSupplierBasedItem", "hidGST" }.Select(page.Value));
        // Without GST, the interstate checkbox, its label and the GST tax display are not rendered
        // at all, so Tag finds nothing.
        Assert.Empty(page.Tag("chkGstInterState"));
        Assert.Empty(page.Tag("lblGstInterState"));
        Assert.Empty(page.Tag("DivGSTtaxDisplay"));
        Assert.StartsWith("SetdivBatchDetails();DisableGSTfields();", page.Script);
    }
}
