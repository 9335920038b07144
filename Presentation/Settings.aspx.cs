/*
 * Lets the signed-in user edit their name and email and, when the change-password box is ticked,
 * replace the password after the old one is checked. A save fills a new User from the session user
 * and applies the form values. It writes the result through UserBusiness.Update and then stores it
 * back in the session. Each validation failure is thrown and shown by the single catch as an
 * alert.
 */
namespace Presentation
{
    using System;
    using Business.Concrete;
    using Model.Models;
    using Presentation.Util;

    public partial class Settings : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                User user = (User)Session[Constants.UserSession];
                if (user != null)
                {
                    m_txtName.Text = user.Name;
                    m_txtEmail.Text = user.Email;
                }
                else
                {
                    // Redirect ends the request, so a visitor without a session user never sees
                    // the form.
                    Response.Redirect("Login.aspx");
                }
            }
        }

        /// <summary>
        /// Enables and shows the three password boxes and their labels only while the box is
        /// ticked, and hides them otherwise.
        /// </summary>
        protected void m_chkChangePassword_CheckedChanged(object sender, EventArgs e)
        {
            if (!m_chkChangePassword.Checked)
            {
                m_txtOldPassword.Enabled = false;
                m_txtOldPassword.Visible = false;

                m_txtNewPassword.Enabled = false;
                m_txtNewPassword.Visible = false;

                m_txtConfirmPassword.Enabled = false;
                m_txtConfirmPassword.Visible = false;

                m_lblOldPassword.Visible = false;
                m_lblNewPassword.Visible = false;
                m_lblConfirmPassword.Visible = false;
            }
            else
            {
                m_txtOldPassword.Enabled = true;
                m_txtOldPassword.Visible = true;

                m_txtNewPassword.Enabled = true;
                m_txtNewPassword.Visible = true;

                m_txtConfirmPassword.Enabled = true;
                m_txtConfirmPassword.Visible = true;

                m_lblOldPassword.Visible = true;
                m_lblNewPassword.Visible = true;
                m_lblConfirmPassword.Visible = true;

            }
        }

        protected void m_btnSave_Click(object sender, EventArgs e)
        {
            // A separate User is filled from the session one, so the session object stays
            // unchanged until the update succeeds.
            User userUpd = new User();
            User userSession = (User)Session[Constants.UserSession];
            if (userSession == null)
            {
                Response.Redirect("Login.aspx");
                return;
            }
            userUpd.Id = userSession.Id;
            userUpd.Name = userSession.Name;
            userUpd.Email = userSession.Email;
            userUpd.Password = userSession.Password;
            

            try
            {
                UserBusiness userBusiness;
                if (m_chkChangePassword.Checked)
                {                    
                    // The old password is checked against the stored hash first. Both new fields
                    // must then be non-blank and equal, otherwise nothing is written.
                    if (UserBusiness.CheckPassword(m_txtOldPassword.Text, userUpd.Password))
                    {
                        if (!string.IsNullOrWhiteSpace(m_txtNewPassword.Text) && !string.IsNullOrWhiteSpace(m_txtConfirmPassword.Text))
                        {
                            if (m_txtNewPassword.Text != m_txtConfirmPassword.Text)
                            {
                                throw new Exception("The password typed doesen't match with the password confirmation");
                            }
                            userBusiness = new UserBusiness();
                            userUpd.Name = m_txtName.Text;
                            userUpd.Email = m_txtEmail.Text;
                            // Only the new password is hashed. Without the tick, the existing hash
                            // from the session is saved unchanged.
                            userUpd.Password = UserBusiness.HashPassword(m_txtNewPassword.Text);
                            userBusiness.Update(userUpd);                        
                            // The session is replaced only after Update returns, so a failing
                            // update leaves the old name, email and hash in place.
                            Session[Constants.UserSession] = userUpd;
                            Presentation.WebComponents.MessageBox.Show(this.Page, Presentation.WebComponents.MessageBoxType.Success, "Account settings apdated with success");
                        }
                        else
                        {
                            throw new Exception("Password and password confirmation required");
                        }
                    }
                    else
                    {
                        throw new Exception("Old password is not correct");
                    }
                }
                else
                {
                    // Without a password change only name and email are taken from the form, and
                    // no password box is read.
                    userUpd.Name = m_txtName.Text;
                    userUpd.Email = m_txtEmail.Text;
                    userBusiness = new UserBusiness();
                    userBusiness.Update(userUpd);
                    Session[Constants.UserSession] = userUpd;
                    Presentation.WebComponents.MessageBox.Show(this.Page, Presentation.WebComponents.MessageBoxType.Success, "Account settings apdated with success");
                }
            }
            catch(Exception ex)
            {
                WebComponents.MessageBox.Show(this.Page, WebComponents.MessageBoxType.Error, ex.Message);
            }

            
        }

        protected void m_btnCancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("Dashboard.aspx");
        }
    }
}
