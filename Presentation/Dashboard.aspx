<%@ Page Title="Dashboard" Language="C#" MasterPageFile="~/MasterPage.Master" AutoEventWireup="true" Inherits="Presentation.Dashboard" %>
<asp:Content ID="m_cntDashboard" ContentPlaceHolderID="m_cphContent" runat="server">
    <h2>Welcome, <asp:Label ID="m_lblUserName" runat="server" /></h2>
    <asp:ImageButton ID="m_imgScheduledTask" runat="server" ImageUrl="~/Images/blank.gif" AlternateText="Schedule tasks" ToolTip="Schedule tasks" Width="96px" Height="96px" BorderWidth="1px" OnClick="m_imgScheduledTask_Click" />
    <asp:ImageButton ID="m_imgStartTask" runat="server" ImageUrl="~/Images/blank.gif" AlternateText="Start tasks" ToolTip="Start tasks" Width="96px" Height="96px" BorderWidth="1px" OnClick="m_imgStartTask_Click" />
    <asp:ImageButton ID="m_imgUpdate" runat="server" ImageUrl="~/Images/blank.gif" AlternateText="Update settings" ToolTip="Update settings" Width="96px" Height="96px" BorderWidth="1px" OnClick="m_imgUpdate_Click" />
</asp:Content>
