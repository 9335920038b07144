<%@ Page Title="Register" Language="C#" MasterPageFile="~/MasterPage.Master" AutoEventWireup="true" Inherits="Presentation.Register" %>
<asp:Content ID="m_cntRegister" ContentPlaceHolderID="m_cphContent" runat="server">
    <h2>Register</h2>
    <asp:ValidationSummary ID="ValidationSummary1" runat="server" />
    <p>Name: <asp:TextBox ID="m_txtName" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="m_txtName" ErrorMessage="Name required" Text="*" /></p>
    <p>E-mail: <asp:TextBox ID="m_txtEmail" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="m_txtEmail" ErrorMessage="E-mail required" Text="*" /></p>
    <p>Password: <asp:TextBox ID="m_txtPassword" runat="server" TextMode="Password" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="m_txtPassword" ErrorMessage="Password required" Text="*" /></p>
    <p>Confirm password: <asp:TextBox ID="m_txtPswConfirm" runat="server" TextMode="Password" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="m_txtPswConfirm" ErrorMessage="Password confirmation required" Text="*" /></p>
    <asp:Button ID="m_btnSubmit" runat="server" Text="Submit" OnClick="m_btnSubmit_Click" />
    <asp:Button ID="m_btnClear" runat="server" Text="Clear" CausesValidation="false" OnClick="m_btnClear_Click" />
</asp:Content>
