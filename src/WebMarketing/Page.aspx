<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Page.aspx.cs" Inherits="WebMarketing.Page" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>Korisnici</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Button ID="Button2" runat="server" Text="Logins" OnClick="Logins" />
        <asp:GridView ID="GridView1" runat="server" DataSourceID="SqlDataSource1" DataKeyNames="Id" OnRowCommand="rowCommand">
            <Columns>
                <asp:ButtonField CommandName="Ispravi" Text="Ispravi" />
                <asp:ButtonField CommandName="Obrisi" Text="Obriši" />
            </Columns>
        </asp:GridView>
        <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:dbconnect %>" SelectCommand="SELECT * FROM [Table]" />
        <asp:Button runat="server" Text="Dodaj novog" OnClick="Dodaj_novog_show" />
        <asp:Table ID="Table2" runat="server" Visible="false">
            <asp:TableRow><asp:TableCell>Ime</asp:TableCell><asp:TableCell><asp:TextBox ID="TextBoxIme" runat="server" /></asp:TableCell></asp:TableRow>
            <asp:TableRow><asp:TableCell>Prezime</asp:TableCell><asp:TableCell><asp:TextBox ID="TextBoxPrezime" runat="server" /></asp:TableCell></asp:TableRow>
            <asp:TableRow><asp:TableCell>Login</asp:TableCell><asp:TableCell><asp:TextBox ID="TextBoxLogin" runat="server" /></asp:TableCell></asp:TableRow>
            <asp:TableRow><asp:TableCell>Lozinka</asp:TableCell><asp:TableCell><asp:TextBox ID="TextBoxLozinka" runat="server" /></asp:TableCell></asp:TableRow>
            <asp:TableRow>
                <asp:TableCell><asp:Button ID="ButtonKreiraj" runat="server" Text="Dodaj novog korisnika" OnClick="Kreiraj_korisnika" /></asp:TableCell>
                <asp:TableCell><asp:Button ID="ButtonOdustani" runat="server" Text="Odustani" OnClick="Odustani" /></asp:TableCell>
            </asp:TableRow>
        </asp:Table>
    </form>
</body>
</html>
