<%@ Page Title="Task Work" Language="C#" MasterPageFile="~/MasterPage.Master" AutoEventWireup="true" Inherits="Presentation.TaskWork" %>
<asp:Content ID="m_cntTaskWork" ContentPlaceHolderID="m_cphContent" runat="server">
    <h2>Today's tasks</h2>
    <asp:CheckBoxList ID="m_cblTasks" runat="server" />
    <p>Time: <asp:Label ID="m_lblTimerMin" runat="server" Text="0" /> min
        <asp:Label ID="m_lblTimeSec" runat="server" Text="0" /> s</p>
    <asp:HiddenField ID="m_hdnMinuteWorkTime" runat="server" Value="0" OnValueChanged="m_hdnMinuteWorkTime_ValueChanged" />
    <asp:HiddenField ID="m_hdnSecondWorktime" runat="server" Value="0" />
    <input type="button" id="btnStart" value="Start" onclick="startTimer();" />
    <asp:Button ID="m_btnTaskComplete" runat="server" Text="Task complete" OnClick="m_btnTaskComplete_Click" />
    <script type="text/javascript">
        var m_timer = null;
        function startTimer() {
            var min = 0, sec = 0;
            document.getElementById("btnStart").disabled = true;
            clearInterval(m_timer);
            m_timer = setInterval(function () {
                sec++;
                if (sec == 60) {
                    sec = 0;
                    min++;
                }
                document.getElementById("<%= getMinutesClientID() %>").innerHTML = min;
                document.getElementById("<%= getSecondsClientID() %>").innerHTML = sec;
                document.getElementById("<%= getMinuteHiddenFieldName() %>").value = min;
                document.getElementById("<%= getSecondHiddenFieldName() %>").value = sec;
            }, 1000);
        }
    </script>
</asp:Content>
