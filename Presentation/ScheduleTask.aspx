<%@ Page Title="Schedule Task" Language="C#" MasterPageFile="~/MasterPage.Master" AutoEventWireup="true" Inherits="Presentation.ScheduleTask" %>
<asp:Content ID="m_cntScheduleTask" ContentPlaceHolderID="m_cphContent" runat="server">
    <h2>Schedule Task</h2>
    <asp:Calendar ID="m_cldTaskDate" runat="server" OnSelectionChanged="m_cldTaskDate_SelectionChanged" OnDayRender="m_cldTaskDate_DayRender" OnLoad="m_cldTaskDate_Load" />
    <p>Date: <asp:TextBox ID="m_txtTaskDate" runat="server" ReadOnly="true" />
        Tasks: <asp:Label ID="m_lblTotalTasks" runat="server" Text="0" /></p>
    <asp:Button ID="m_btnAddTask" runat="server" Text="Add task date" OnClick="m_btnAddTask_Click" />
    <p><asp:Label ID="m_lblTaskName" runat="server" Text="Task: " Visible="false" />
        <asp:TextBox ID="m_txtTaskName" runat="server" Visible="false" />
        <asp:Button ID="m_btnOk" runat="server" Text="Ok" Visible="false" OnClick="m_btnOk_Click" /></p>
    <asp:CheckBoxList ID="m_cblTasks" runat="server" OnDataBound="m_cblTasks_DataBound" />
    <asp:Button ID="m_btnDelete" runat="server" Text="Delete" Visible="false" OnClick="m_btnDelete_Click" />
</asp:Content>
