namespace Presentation
{
    public partial class MasterPage
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form;
        protected global::System.Web.UI.ScriptManager m_smScriptManager;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder m_cphContent;
    }
}
