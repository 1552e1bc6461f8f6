/*
 * Drives the receipt page's buttons through a signed-in browser session on seeded data, then
 * checks the re-rendered form, its rows and its startup script. Each test posts in sequence on one
 * Site, so every post sends back the fields of the page the previous response returned.
 */
namespace GrnTests;

public class ButtonTests
{
    [Fact]
    public void NewFromAnEditedReceiptGivesAnEmptyReceiptWithTheNextNumber()
    {
        // Pressing New while editing receipt 1 lands on the bare page address, with store 1's next
        // number, 105, and no item rows.
        var page = Site.SignedIn("1", "1", Site.Page + "?GrcSLNO=1&Edit=Y").Post("btnNew");
        Assert.Equal(Site.Page, page.Response.RequestMessage!.RequestUri!.PathAndQuery);
        Assert.Equal("105", page.Value("txtGrnNo"));
        Assert.Equal("", page.Value("txtSupplierName"));
        Assert.DoesNotContain("class=\"item\"", page.Html);
    }

    [Fact]
    public void BatchPopupAddsRowsKeepsTypedValuesRemovesTheChosenRowAndCloses()
    {
        // The second add also posts "X1" into the first row, so the check shows the typed value
        // survives while a third, empty row appears.
        var page = Site.SignedIn("1", "1").Post("btnAddBatchDetails").Post("btnAddBatchDetails", ("rptBatchdetails$ctl00$txtBatch", "X1"));
        Assert.Equal(["X1", ""], new[] { 0, 1 }.Select(i => page.Value($"rptBatchdetails_ctl0{i}_txtBatch_{i}")));
        Assert.Equal("", page.Value("rptBatchdetails_ctl02_txtBatch_2"));
        Assert.Contains("SetdivBatchDetails();", page.Script);

        // Typing "X2" into row two and removing row one shifts "X2" up to the first row and leaves
        // two rows.
        page.Post(null, ("rptBatchdetails$ctl01$txtBatch", "X2"), ("rptBatchdetails$ctl00$btnRemove", "Remove"));
        Assert.Equal("X2", page.Value("rptBatchdetails_ctl00_txtBatch_0"));
        Assert.Equal("", page.Value("rptBatchdetails_ctl01_txtBatch_1"));
        Assert.Empty(page.Tag("rptBatchdetails_ctl02_txtBatch_2"));
        Assert.Contains("SetdivBatchDetails();", page.Script);

        // The close control is an image button, so its click is posted as .x and .y fields rather
        // than as an event target.
        page.Post(null, ("btnBatchClose.x", "4"), ("btnBatchClose.y", "4"));
        Assert.Contains("$('#divBatchDetails').hide();", page.Script);
        Assert.Equal("X2", page.Value("rptBatchdetails_ctl00_txtBatch_0"));
    }

    /// <summary>
    /// Store 1 has hidtaxCalcBased M and store 2 has P, per the new-receipt tests, so the same
    /// saved batches give different tax amounts.
    /// </summary>
    [Theory]
    [InlineData("1", "18.9", "9.45", "6.5", "9.45")]
    [InlineData("2", "15", "7.5", "4.25", "7.50")]
    public void RebindTaxRecomputesEveryBatchFromMrpOrPurchaseRateAndTheOfferList(string store, string b1001, string b1002, string a2001, string offerTax)
    {
        var page = Site.SignedIn("1", store, Site.Page + "?GrcSLNO=1&Edit=Y").Post("BtnRebindTax");
        Assert.Equal([b1001, b1002], new[] { 0, 1 }.Select(i => page.Value($"rptGrnItems_ctl00_rptBatchdetails_0_ctl0{i}_txtTaxAmnt_{i}")));
        Assert.Equal(a2001, page.Value("rptGrnItems_ctl01_rptBatchdetails_1_ctl00_txtTaxAmnt_0"));
        Assert.Contains("<td style='text-align:right;'>12.500</td><td style='text-align:right;'>" + offerTax + "</td>", page.Html);
    }
}
