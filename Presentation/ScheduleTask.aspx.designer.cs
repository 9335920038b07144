namespace Presentation
{
    public partial class ScheduleTask
    {
        protected global::System.Web.UI.WebControls.Calendar m_cldTaskDate;
        protected global::System.Web.UI.WebControls.TextBox m_txtTaskDate;
        protected global::System.Web.UI.WebControls.Label m_lblTotalTasks;
        protected global::System.Web.UI.WebControls.Button m_btnAddTask;
        protected global::System.Web.UI.WebControls.Label m_lblTaskName;
        protected global::System.Web.UI.WebControls.TextBox m_txtTaskName;
        protected global::System.Web.UI.WebControls.Button m_btnOk;
        protected global::System.Web.UI.WebControls.Button m_btnDelete;
        protected global::System.Web.UI.WebControls.CheckBoxList m_cblTasks;
    }
}
