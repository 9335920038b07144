namespace Presentation
{
    public partial class Dashboard
    {
        protected global::System.Web.UI.WebControls.Label m_lblUserName;

        protected global::System.Web.UI.WebControls.ImageButton m_imgScheduledTask;

        protected global::System.Web.UI.WebControls.ImageButton m_imgStartTask;

        protected global::System.Web.UI.WebControls.ImageButton m_imgUpdate;
    }
}
