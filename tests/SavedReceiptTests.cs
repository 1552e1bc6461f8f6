/*
 * Opens saved receipt 1 in edit and view modes, and the issued receipt 2. It checks the header,
 * items, batches and offer table, and which buttons are enabled.
 */
namespace GrnTests;

public class SavedReceiptTests
{
    /// <summary>
    /// The expected offer-table row for batch B1002 is compared as exact text, so spacing, styles
    /// and number formats must match.
    /// </summary>
    const string OfferRow = "<tr><td>1</td><td>PCM500</td><td style='word-wrap:break-word;width:200px;white-space:normal;line-height:1.4'>Paracetamol 500Mg Tablet</td><td>B1002</td><td>07/2028</td><td style='text-align:right;'>2.00</td><td style='text-align:right;'>12.500</td><td style='text-align:right;'>0.00</td><td style='text-align:right;'>16.000</td><td style='text-align:right;'>15.750</td></tr>";

    [Fact]
    public void EditShowsTheSavedHeaderItemsAndOfferBatch()
    {
        var page = Site.SignedIn("1", "1", Site.Page + "?GrcSLNO=1&Edit=Y");
        // The header values pair by position with the listed ids, and the dates arrive as
        // dd/mm/yyyy because GetTempGrn formats them that way.
        Assert.Equal(["101", "01/12/2026", "30/11/2026", "Medline Traders", "1"], new[] { "txtGrnNo", "txtDate", "txtDated", "txtSupplierName", "hidGrnSlno" }.Select(page.Value));
        Assert.Contains("checked=\"checked\"", page.Tag("chkGstInterState"));
        Assert.True(page.Disabled("chkGstInterState"));
        Assert.Equal("PCM500", page.Value("rptGrnItems_ctl00_txtItemCode_0"));
        Assert.Equal("amoxicillin 250mg capsule", page.Value("rptGrnItems_ctl01_txtItemName_1"));
        Assert.False(page.Disabled("btnDelete") || page.Disabled("btnNew"));
        Assert.Contains(OfferRow + "</table>", page.Html);
        Assert.StartsWith("clickfirstrow();", page.Script);
    }

    [Fact]
    public void ViewEnablesPrintEvenWithoutTheRightAndListsTheBatchesInThePopup()
    {
        // User 2 lacks the print right, yet view mode still enables print while New and Delete are
        // disabled.
        var page = Site.SignedIn("2", "1", Site.Page + "?GrcSLNO=1&Edit=V");
        Assert.False(page.Disabled("btnPrint"));
        Assert.True(page.Disabled("btnDelete") && page.Disabled("btnNew"));
        Assert.Equal(["B1001", "B1002", "A2001"], new[] { 0, 1, 2 }.Select(i => page.Value($"rptBatchdetails_ctl0{i}_txtBatch_{i}")));
        // Only the second batch is marked as an offer item, matching B1002 in the offer row.
        Assert.Contains("checked", page.Tag("rptBatchdetails_ctl01_chkofritemFooter_1"));
        Assert.DoesNotContain("checked", page.Tag("rptBatchdetails_ctl00_chkofritemFooter_0"));
        Assert.Contains(OfferRow, page.Html);
    }

    [Fact]
    public void AnIssuedReceiptCannotBeConvertedOrDeleted()
    {
        var page = Site.SignedIn("1", "1", Site.Page + "?GrcSLNO=2&Edit=Y");
        Assert.True(page.Disabled("BtnConvert") && page.Disabled("btnDelete"));
        Assert.Contains("alert('This temporary GRN has been issued');", page.Script);
    }
}
