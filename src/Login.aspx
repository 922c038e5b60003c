<%@ Page Language="C#" CodeBehind="Login.aspx.cs" Inherits="Login" %>
<%-- Sign-in stand-in: the college system's sign-in is not here. A staff user id or a student's roll number, no password. --%>
<!DOCTYPE html>
<html>
<head><title>Sign in</title></head>
<body>
    <form id="form1" runat="server">
        <p>Sign-in stand-in: a staff user id (a number) or a student's roll number.</p>
        <asp:TextBox ID="txtUser" runat="server"></asp:TextBox>
        <asp:Button ID="btnSignIn" runat="server" Text="Sign in" OnClick="btnSignIn_Click" />
    </form>
</body>
</html>
