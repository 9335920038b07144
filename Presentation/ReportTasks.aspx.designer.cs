namespace Presentation
{
    public partial class ReportTasks
    {
        protected global::System.Web.UI.WebControls.DropDownList m_ddlDates;
        protected global::System.Web.UI.WebControls.Button m_btnGenerateReport;
    }
}
