<%@ Page Title="Contact" Language="C#" MasterPageFile="~/MasterPage.Master" AutoEventWireup="true" Inherits="Presentation.Contact" %>
<asp:Content ID="m_cntContact" ContentPlaceHolderID="m_cphContent" runat="server">
    <h2>Contact</h2>
    <asp:ValidationSummary ID="ValidationSummary1" runat="server" />
    <p>Name: <asp:TextBox ID="m_txtName" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="m_txtName" ErrorMessage="Name required" Text="*" /></p>
    <p>E-mail: <asp:TextBox ID="m_txtEmail" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="m_txtEmail" ErrorMessage="E-mail required" Text="*" /></p>
    <p>Subject: <asp:TextBox ID="m_txtSubject" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="m_txtSubject" ErrorMessage="Subject required" Text="*" /></p>
    <p>Message: <asp:TextBox ID="m_txtMessage" runat="server" TextMode="MultiLine" Rows="6" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="m_txtMessage" ErrorMessage="Message required" Text="*" /></p>
    <asp:Button ID="m_btnSend" runat="server" Text="Send" OnClick="m_btnSend_Click" />
    <asp:Button ID="m_btnCancel" runat="server" Text="Cancel" CausesValidation="false" OnClick="m_btnCancel_Click" />
</asp:Content>
