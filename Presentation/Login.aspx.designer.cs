namespace Presentation
{
    public partial class Login
    {
        protected global::System.Web.UI.WebControls.ValidationSummary m_vldSummary;

        protected global::System.Web.UI.WebControls.TextBox m_txtEmail;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator m_rfvEmail;

        protected global::System.Web.UI.WebControls.TextBox m_txtPassword;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator m_rfvPassword;

        protected global::System.Web.UI.WebControls.Button m_btnSignin;

        protected global::System.Web.UI.WebControls.Button m_btnForgotPsw;
    }
}
