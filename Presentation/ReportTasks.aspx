<%@ Page Title="Report" Language="C#" MasterPageFile="~/MasterPage.Master" AutoEventWireup="true" Inherits="Presentation.ReportTasks" %>
<asp:Content ID="m_cntReportTasks" ContentPlaceHolderID="m_cphContent" runat="server">
    <h2>Report</h2>
    <p>Date: <asp:DropDownList ID="m_ddlDates" runat="server" /></p>
    <asp:Button ID="m_btnGenerateReport" runat="server" Text="Generate report" OnClick="m_btnGenerateReport_Click" />
</asp:Content>
