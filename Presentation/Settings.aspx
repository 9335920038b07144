<%@ Page Title="Settings" Language="C#" MasterPageFile="~/MasterPage.Master" AutoEventWireup="true" Inherits="Presentation.Settings" %>
<asp:Content ID="m_cntSettings" ContentPlaceHolderID="m_cphContent" runat="server">
    <h2>Settings</h2>
    <asp:ValidationSummary ID="m_vldSummary" runat="server" />
    <p>Name: <asp:TextBox ID="m_txtName" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="m_txtName" ErrorMessage="Name required" Text="*" /></p>
    <p>E-mail: <asp:TextBox ID="m_txtEmail" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="m_txtEmail" ErrorMessage="E-mail required" Text="*" /></p>
    <p><asp:CheckBox ID="m_chkChangePassword" runat="server" Text="Change password" AutoPostBack="true" OnCheckedChanged="m_chkChangePassword_CheckedChanged" /></p>
    <p><asp:Label ID="m_lblOldPassword" runat="server" Text="Old password: " Visible="false" />
        <asp:TextBox ID="m_txtOldPassword" runat="server" TextMode="Password" Visible="false" /></p>
    <p><asp:Label ID="m_lblNewPassword" runat="server" Text="New password: " Visible="false" />
        <asp:TextBox ID="m_txtNewPassword" runat="server" TextMode="Password" Visible="false" /></p>
    <p><asp:Label ID="m_lblConfirmPassword" runat="server" Text="Confirm password: " Visible="false" />
        <asp:TextBox ID="m_txtConfirmPassword" runat="server" TextMode="Password" Visible="false" /></p>
    <p><asp:CheckBox ID="m_chkTwitter" runat="server" Text="Twitter" /></p>
    <asp:Button ID="m_btnSave" runat="server" Text="Save" OnClick="m_btnSave_Click" />
    <asp:Button ID="m_btnCancel" runat="server" Text="Cancel" CausesValidation="false" OnClick="m_btnCancel_Click" />
</asp:Content>
