<%@ Page Language="C#" %>
<%-- Stand-in for the product's sign-in, which is not part of this code: it only puts the user id
     and store counter into the session and returns to the page that sent the user here. --%>
<script runat="server">
    void btnLogin_Click(object sender, EventArgs e)
    {
        Session["UserId"] = txtUserId.Text;
        Session["StoreCounter"] = txtStoreCounter.Text;
        Response.Redirect(Request.QueryString["ReturnUrl"] ?? "~/src/TemporaryGRN.aspx");
    }
</script>
<!DOCTYPE html>
<html>
<body>
<form id="form1" runat="server">
User id <asp:TextBox ID="txtUserId" runat="server" />
Store counter <asp:TextBox ID="txtStoreCounter" runat="server" />
<asp:Button ID="btnLogin" runat="server" Text="Sign in" OnClick="btnLogin_Click" />
</form>
</body>
</html>
