namespace Presentation
{
    public partial class Settings
    {
        protected global::System.Web.UI.WebControls.ValidationSummary m_vldSummary;
        protected global::System.Web.UI.WebControls.TextBox m_txtName;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected global::System.Web.UI.WebControls.TextBox m_txtEmail;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected global::System.Web.UI.WebControls.CheckBox m_chkChangePassword;
        protected global::System.Web.UI.WebControls.Label m_lblOldPassword;
        protected global::System.Web.UI.WebControls.TextBox m_txtOldPassword;
        protected global::System.Web.UI.WebControls.Label m_lblNewPassword;
        protected global::System.Web.UI.WebControls.TextBox m_txtNewPassword;
        protected global::System.Web.UI.WebControls.Label m_lblConfirmPassword;
        protected global::System.Web.UI.WebControls.TextBox m_txtConfirmPassword;
        protected global::System.Web.UI.WebControls.CheckBox m_chkTwitter;
        protected global::System.Web.UI.WebControls.Button m_btnSave;
        protected global::System.Web.UI.WebControls.Button m_btnCancel;
    }
}
