<%@ Page Language="C#" AutoEventWireup="true" Inherits="ASP.PharmacyStore_TemporaryGRN" %>
<!DOCTYPE html>
<html>
<head>
<title>Temporary GRN</title>
<style>
.gst, .igst { display: none; }
.popup { position: absolute; top: 60px; left: 15%; background: #fff; border: 1px solid #888; padding: 8px; }
#tblTempGrnItems tr.selected { background: #dde8f8; }
</style>
<script src="../node_modules/jquery/dist/jquery.min.js"></script>
<script>
function clickfirstrow() { $('#tblTempGrnItems tr.item:first').click(); }
function SetdivBatchDetails() { $('#divBatchDetails').toggle($('#divBatchDetails tr.batch').length > 0); }
function EnableGSTfields() { $('.gst').show(); }
function DisableGSTfields() { $('.gst').hide(); }
function EnableIGSTfields() { $('.igst').toggle($('#chkGstInterState').is(':checked')); }
$(document).on('click', '#tblTempGrnItems tr.item', function () {
    $(this).addClass('selected').siblings().removeClass('selected');
    $('#divBatchDetails').show();
});
</script>
</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<asp:UpdatePanel ID="UpdHome" runat="server"><ContentTemplate>
<input type="hidden" id="hidRateRount" runat="server" />
<input type="hidden" id="hidTotalDecimal" runat="server" />
<input type="hidden" id="hidQtyRound" runat="server" />
<input type="hidden" id="hidtaxCalcBased" runat="server" />
<input type="hidden" id="hidCesPercent" runat="server" />
<input type="hidden" id="HidSupplierBasedItem" runat="server" />
<input type="hidden" id="hidGrnSlno" runat="server" />
<input type="hidden" id="hidGST" runat="server" />
<input type="hidden" id="hidcgsttin" runat="server" />
<input type="hidden" id="hidigstin" runat="server" />
<input type="hidden" id="hidStore" runat="server" />
<input type="hidden" id="hidOuCode" runat="server" />
<input type="hidden" id="hidOucType" runat="server" />
<input type="hidden" id="hdnLastPurchaseData" runat="server" />
<input type="hidden" id="hdnBatchId" runat="server" />
<input type="hidden" id="hdnpoApprovalParameter" runat="server" />
<div>
GRN# <input id="txtGrnNo" runat="server" type="text" readonly="readonly" />
Date <input id="txtDate" runat="server" type="text" />
Supplier <input id="txtSupplierName" runat="server" type="text" />
Dated <input id="txtDated" runat="server" type="text" />
<input id="chkGstInterState" runat="server" type="checkbox" onclick="EnableIGSTfields();" />
<label id="lblGstInterState" runat="server" for="chkGstInterState">Interstate</label>
<div id="DivGSTtaxDisplay" runat="server">
<span class="gst">CGST <input type="text" id="txtCGST" /> SGST <input type="text" id="txtSGST" /></span>
<span class="igst">IGST <input type="text" id="txtIGST" /></span>
</div>
</div>
<table id="tblTempGrnItems" class="CommonTable">
<tr><th>Item Code</th><th>Item</th><th>Batches</th></tr>
<asp:Repeater ID="rptGrnItems" runat="server"><ItemTemplate>
<tr class="item">
<td><input id="txtItemCode" runat="server" type="text" value='<%# Eval("item_code") %>' /></td>
<td><input id="txtItemName" runat="server" type="text" value='<%# Eval("item_name") %>' /></td>
<td><table>
<asp:Repeater ID="rptBatchdetails" runat="server" OnItemDataBound="rptBatchdetails_ItemDataBound"><ItemTemplate>
<tr class="batch"><td><asp:CheckBox ID="chkofritemFooter" runat="server" /></td><td><input id="txtBatch" runat="server" type="text" value='<%# Eval("Batch") %>' /></td><td><input id="txtExpDate" runat="server" type="text" value='<%# Eval("ExpDate") %>' /></td><td><input id="txtQty" runat="server" type="text" value='<%# Eval("Qty") %>' /></td><td><input id="txtFree" runat="server" type="text" value='<%# Eval("Free") %>' /></td><td><input id="txtRate" runat="server" type="text" value='<%# Eval("Rate") %>' /></td><td><input id="txtTaxPer" runat="server" type="text" value='<%# Eval("TaxPer") %>' /></td><td><input id="txtTaxAmnt" runat="server" type="text" value='<%# Eval("TaxAmnt") %>' /></td><td><input id="txtorgMRP" runat="server" type="text" value='<%# Eval("orgMRP") %>' /></td><td><input id="txtMRP" runat="server" type="text" value='<%# Eval("MRP") %>' /></td></tr>
</ItemTemplate></asp:Repeater>
</table></td>
</tr>
</ItemTemplate></asp:Repeater>
</table>
<div id="DivOfferItemSearch" runat="server"><b>Offer items</b></div>
<div id="DivContents" runat="server"></div>
<div id="divFooterTools" runat="server">
<input id="btnNew" runat="server" type="button" value="New" />
<input id="btnDelete" runat="server" type="button" value="Delete" onclick="$('#divCancelReason').show();" />
<input id="BtnConvert" runat="server" type="button" value="Direct Store Issue" />
<input id="btnPrint" runat="server" type="button" value="Print" />
<input id="BtnRebindTax" runat="server" type="button" value="Rebind Tax" />
<input id="btnRecalBindRepeter" runat="server" type="button" value="Recalculate" />
<input id="btnTc" runat="server" type="button" value="Terms" />
</div>
<div id="DivPopUp" runat="server"><table><tr><td id="TdItemInformation" runat="server"></td><td id="TdLastPurchaseDetails" runat="server"></td></tr></table></div>
<div id="divBatchDetails" runat="server" class="popup" style="display:none">
<asp:ImageButton ID="btnBatchClose" runat="server" AlternateText="Close" />
<table>
<tr><th>Offer</th><th>Batch#</th><th>Exp Date</th><th>Qty</th><th>Free</th><th>P.Rate</th><th>Tax %</th><th>Tax</th><th>Org MRP</th><th>MRP</th></tr>
<asp:Repeater ID="rptBatchdetails" runat="server"><ItemTemplate>
<tr class="batch"><td><asp:CheckBox ID="chkofritemFooter" runat="server" /></td><td><input id="txtBatch" runat="server" type="text" value='<%# Eval("Batch") %>' /></td><td><input id="txtExpDate" runat="server" type="text" value='<%# Eval("ExpDate") %>' /></td><td><input id="txtQty" runat="server" type="text" value='<%# Eval("Qty") %>' /></td><td><input id="txtFree" runat="server" type="text" value='<%# Eval("Free") %>' /></td><td><input id="txtRate" runat="server" type="text" value='<%# Eval("Rate") %>' /></td><td><input id="txtTaxPer" runat="server" type="text" value='<%# Eval("TaxPer") %>' /></td><td><input id="txtTaxAmnt" runat="server" type="text" value='<%# Eval("TaxAmnt") %>' /></td><td><input id="txtorgMRP" runat="server" type="text" value='<%# Eval("orgMRP") %>' /></td><td><input id="txtMRP" runat="server" type="text" value='<%# Eval("MRP") %>' /></td><td><asp:Button ID="btnRemove" runat="server" Text="Remove" CommandName="Remove" /></td></tr>
</ItemTemplate></asp:Repeater>
</table>
<input id="btnAddBatchDetails" runat="server" type="button" value="Add" />
</div>
<div id="DivDIrectIssue" runat="server" class="popup" style="display:none">
<asp:ImageButton ID="BtnDirectStoreIssueClose" runat="server" AlternateText="Close" />
<table>
<tr><td>Hospital</td><td><asp:DropDownList ID="ddlHospital" runat="server" DataTextField="hsp_name" DataValueField="hsp_code" /></td></tr>
<tr><td>Type</td><td><asp:DropDownList ID="ddltype" runat="server" AutoPostBack="true">
<asp:ListItem Value="S">Store</asp:ListItem><asp:ListItem Value="O">Outlet</asp:ListItem></asp:DropDownList></td></tr>
<tr id="trStore" runat="server"><td>Store</td><td><input id="txtStore" runat="server" type="text" /></td></tr>
<tr id="troutlet" runat="server" visible="false"><td>Outlet</td><td><input id="txtOutLet" runat="server" type="text" /></td></tr>
<tr><td>Issued by</td><td><input id="txtIssuedBy" runat="server" type="text" /></td></tr>
<tr><td>Received by</td><td><input id="txtReceivedBy" runat="server" type="text" /></td></tr>
</table>
<input id="BtsSaveDirectStoreIssue" runat="server" type="button" value="Save" />
<input id="BtnClose" runat="server" type="button" value="Close" />
</div>
<div id="divCancelReason" runat="server" class="popup" style="display:none">
Reason <textarea id="txtCancelReason" runat="server"></textarea>
<input id="btnOkCancel" runat="server" type="button" value="OK" />
<input type="button" value="Close" onclick="$('#divCancelReason').hide();" />
</div>
</ContentTemplate></asp:UpdatePanel>
</form>
</body>
</html>
