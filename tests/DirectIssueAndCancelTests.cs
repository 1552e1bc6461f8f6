/*
 * Checks the direct-issue panel and the cancel flow on saved receipts. It reads both the
 * re-rendered page and, through the mysql client, the rows the page writes.
 */
namespace GrnTests;

public class DirectIssueAndCancelTests
{
    /// <summary>
    /// The panel counts as open only when its tag carries an inline display:block style.
    /// </summary>
    static bool PanelOpen(Site page) => page.Tag("DivDIrectIssue").Contains("display:block");

    [Fact]
    public void ConvertOpensThePanelAndTheTypeSwapsStoreAndOutletRows()
    {
        var page = Site.SignedIn("1", "1", Site.Page + "?GrcSLNO=4&Edit=Y").Post("BtnConvert");
        Assert.True(PanelOpen(page));
        Assert.NotEmpty(page.Tag("trStore"));
        Assert.Empty(page.Tag("troutlet"));
        // Posting with ddltype as the event target acts as the drop-down's postback. "O" shows the
        // outlet row and hides the store row, and "S" swaps them back.
        page.Post("ddltype", ("ddltype", "O"));
        Assert.True(PanelOpen(page));
        Assert.Empty(page.Tag("trStore"));
        Assert.NotEmpty(page.Tag("txtOutLet"));
        page.Post("ddltype", ("ddltype", "S"));
        Assert.NotEmpty(page.Tag("txtStore"));
        Assert.Empty(page.Tag("troutlet"));
    }

    [Fact]
    public void BothCloseButtonsCloseThePanel()
    {
        var page = Site.SignedIn("1", "1", Site.Page + "?GrcSLNO=4&Edit=Y").Post("BtnConvert").Post("BtnClose");
        Assert.False(PanelOpen(page));
        // The second close control is an image button, so it is clicked by posting its .x and .y
        // fields.
        page.Post("BtnConvert").Post(null, ("BtnDirectStoreIssueClose.x", "3"), ("BtnDirectStoreIssueClose.y", "3"));
        Assert.False(PanelOpen(page));
    }

    [Fact]
    public void SaveAlertsAnUnknownStoreThenSavesTheIssueOfTheSeededStoreAndLocksTheReceipt()
    {
        var page = Site.SignedIn("1", "1", Site.Page + "?GrcSLNO=3&Edit=Y").Post("BtnConvert");
        // An unknown store name raises an alert, keeps the panel open and writes no row.
        page.Post("BtsSaveDirectStoreIssue", ("txtStore", "Nowhere"), ("txtIssuedBy", "Ravi"));
        Assert.Contains("alert('Enter a valid Store');", page.Script);
        Assert.True(PanelOpen(page));
        Assert.Equal("", Site.Db("SELECT * FROM direct_store_issue WHERE tgr_slno = 3"));

        page.Post("BtsSaveDirectStoreIssue", ("txtStore", "Main Store"), ("txtIssuedBy", "Ravi"), ("txtReceivedBy", "Anil"));
        Assert.False(PanelOpen(page));
        Assert.Equal("10", page.Value("hidStore"));
        // The expected row follows the insert's column order. The destination, 10, is the code
        // looked up from the store name.
        Assert.Equal("3\t1\tS\t10\tRavi\tAnil", Site.Db("SELECT * FROM direct_store_issue WHERE tgr_slno = 3"));
        // Reloading the receipt after the issue shows convert and delete disabled, along with the
        // issued alert.
        page.Get(Site.Page + "?GrcSLNO=3&Edit=Y");
        Assert.True(page.Disabled("BtnConvert") && page.Disabled("btnDelete"));
        Assert.Contains("alert('This temporary GRN has been issued');", page.Script);
    }

    [Fact]
    public void CancelNeedsAReasonThenStoresItWithTheUserAndGoesOnToANewReceipt()
    {
        // A reason of only spaces counts as empty, so the receipt's cancel columns stay N, NULL,
        // NULL.
        var page = Site.SignedIn("1", "1", Site.Page + "?GrcSLNO=4&Edit=Y").Post("btnOkCancel", ("txtCancelReason", "  "));
        Assert.Contains("alert('Enter the reason for cancelling');", page.Script);
        Assert.Equal("N\tNULL\tNULL", Site.Db("SELECT cancelled, cancel_reason, cancel_user FROM temp_grn WHERE tgr_slno = 4"));

        // A real reason is stored together with user 1, and the page moves on to a fresh receipt
        // numbered 105.
        page.Post("btnOkCancel", ("txtCancelReason", "Damaged in transit"));
        Assert.Equal("Y\tDamaged in transit\t1", Site.Db("SELECT cancelled, cancel_reason, cancel_user FROM temp_grn WHERE tgr_slno = 4"));
        Assert.Equal(Site.Page, page.Response.RequestMessage!.RequestUri!.PathAndQuery);
        Assert.Equal("105", page.Value("txtGrnNo"));
    }
}
