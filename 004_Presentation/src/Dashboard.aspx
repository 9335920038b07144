<%@ Page Title="Dashboard" Language="C#" MasterPageFile="~/MasterPage.Master" AutoEventWireup="true" Inherits="Presentation.Dashboard" %>
<asp:Content ID="m_cntDashboard" ContentPlaceHolderID="m_cphContent" runat="server">
    <h2>Welcome, <asp:Label ID="m_lblUserName" runat="server" /></h2>
    <asp:ImageButton ID="m_imgScheduledTask" runat="server" ImageUrl="~/Images/blank.gif" AlternateText="Schedule tasks" OnClick="m_imgScheduledTask_Click" />
    <asp:ImageButton ID="m_imgStartTask" runat="server" ImageUrl="~/Images/blank.gif" AlternateText="Start tasks" OnClick="m_imgStartTask_Click" />
    <asp:ImageButton ID="m_imgUpdate" runat="server" ImageUrl="~/Images/blank.gif" AlternateText="Update settings" OnClick="m_imgUpdate_Click" />
</asp:Content>
