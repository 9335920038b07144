<%@ Page Title="Login" Language="C#" MasterPageFile="~/MasterPage.Master" AutoEventWireup="true" Inherits="Presentation.Login" %>
<asp:Content ID="m_cntLogin" ContentPlaceHolderID="m_cphContent" runat="server">
    <h2>Login</h2>
    <asp:ValidationSummary ID="m_vldSummary" runat="server" />
    <p>E-mail: <asp:TextBox ID="m_txtEmail" runat="server" />
        <asp:RequiredFieldValidator ID="m_rfvEmail" runat="server" ControlToValidate="m_txtEmail" ErrorMessage="E-mail required" Text="*" /></p>
    <p>Password: <asp:TextBox ID="m_txtPassword" runat="server" TextMode="Password" />
        <asp:RequiredFieldValidator ID="m_rfvPassword" runat="server" ControlToValidate="m_txtPassword" ErrorMessage="Password required" Text="*" /></p>
    <asp:Button ID="m_btnSignin" runat="server" Text="Sign in" OnClick="m_btnSignin_Click" />
    <asp:Button ID="m_btnForgotPsw" runat="server" Text="Forgot password" CausesValidation="false" OnClick="m_btnForgotPsw_Click" />
</asp:Content>
