/*
 * Handles sign-in and password recovery from the email and password boxes. Sign-in loads every
 * user through UserBusiness and keeps those whose email matches and whose stored password passes
 * UserBusiness.CheckPassword. On exactly one match, it stores that User in session under
 * Constants.UserSession, which Dashboard reads, and redirects to Dashboard.aspx. Failures are
 * shown through MessageBox.Show on the page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Model.Models;
using Presentation.Util;
using Business.Concrete;
using Presentation.WebComponents;

namespace Presentation
{
    public partial class Login : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void m_btnSignin_Click(object sender, EventArgs e)
        {
            IList<User> users = null;
            User user = null;
            try
            {
                user = new User();
                // If the email or password is blank, the handler ends silently with no message.
                if (!String.IsNullOrWhiteSpace(m_txtEmail.Text) && !String.IsNullOrWhiteSpace(m_txtPassword.Text.Trim()))
                {
                    user.Email = m_txtEmail.Text.Trim();
                    user.Password = m_txtPassword.Text.Trim();
                    UserBusiness ubUser = new UserBusiness();
                    users = ubUser.GetAll();
                    if (users != null)
                    {
                        // The email match is an exact, case-sensitive comparison of trimmed text;
                        // CheckPassword gets the entered password first and the stored one second.
                        users = users.Where(u => u.Email == user.Email && UserBusiness.CheckPassword(user.Password, u.Password)).ToList<User>();
                        if (users.Count == 1)
                        {
                            user = users[0];
                            Session[Constants.UserSession] = user;                        
                            Response.Redirect("Dashboard.aspx");
                        }
                        else
                        {
                            // Both zero matches and several matches, such as two users sharing an
                            // email, end here, and the catch shows this message.
                            throw new Exception("Email or Password incorrect");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(Page, MessageBoxType.Error, ex.Message);
            }
        }

        protected void m_btnForgotPsw_Click(object sender, EventArgs e)
        {
            User user = null;
            try
            {
                user = new User();
                if (!String.IsNullOrWhiteSpace(m_txtEmail.Text))
                {
                    user.Email = m_txtEmail.Text.Trim();
                    var userBusiness = new UserBusiness();
                    // The User passed here carries only the trimmed Email.
                    userBusiness.SendEmailConfirmation(user);
                    MessageBox.Show(Page, MessageBoxType.Warning, "Password sent to your e-mail");
                }
            }
            catch (Exception)
            {
                MessageBox.Show(Page, MessageBoxType.Error, "Some error occurred while processing your request");
            }
        }
    }
}
