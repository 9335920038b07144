<%@ Page Title="Home" Language="C#" MasterPageFile="~/MasterPage.Master" AutoEventWireup="true" Inherits="Presentation.Home" %>
<asp:Content ID="m_cntHome" ContentPlaceHolderID="m_cphContent" runat="server">
    <h1>Time Manager</h1>
    <p>Schedule the tasks of your day, time them as you work and report the time you spent.</p>
</asp:Content>
