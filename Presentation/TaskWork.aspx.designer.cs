namespace Presentation
{
    public partial class TaskWork
    {
        protected global::System.Web.UI.WebControls.Label m_lblTimerMin;
        protected global::System.Web.UI.WebControls.Label m_lblTimeSec;
        protected global::System.Web.UI.WebControls.HiddenField m_hdnSecondWorktime;
        protected global::System.Web.UI.WebControls.HiddenField m_hdnMinuteWorkTime;
        protected global::System.Web.UI.WebControls.Button m_btnTaskComplete;
        protected global::System.Web.UI.WebControls.CheckBoxList m_cblTasks;
    }
}
