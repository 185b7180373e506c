<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Logins.aspx.cs" Inherits="WebMarketing.Logins" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>Logins</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Button ID="Button2" runat="server" Text="Korisnici" OnClick="PageSwitch" />
        <asp:Table ID="Table2" runat="server">
            <asp:TableRow><asp:TableCell>Login</asp:TableCell><asp:TableCell><asp:TextBox ID="TextBoxLogin" runat="server" /></asp:TableCell></asp:TableRow>
            <asp:TableRow><asp:TableCell>Lozinka</asp:TableCell><asp:TableCell><asp:TextBox ID="TextBoxPassword" runat="server" TextMode="Password" /></asp:TableCell></asp:TableRow>
            <asp:TableRow><asp:TableCell><asp:Button runat="server" Text="Testiraj login" OnClick="Test_Login" /></asp:TableCell></asp:TableRow>
        </asp:Table>
        <asp:GridView ID="GridView1" runat="server" DataSourceID="SqlDataSource1" />
        <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:dbconnect %>" SelectCommand="SELECT * FROM [Logins]" />
    </form>
</body>
</html>
