/*
 * Handles sign-up. Submit checks that the password matches its confirmation and rejects an email
 * already stored. Otherwise it saves the user with a hashed password and mails a welcome message.
 * Each outcome is reported as a MessageBox alert, and Clear empties the four text boxes.
 */
namespace Presentation
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Business.Concrete;
    using Model.Models;
    using Presentation.WebComponents;

    public partial class Register : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }                

        protected void m_btnClear_Click(object sender, EventArgs e)
        {
            m_txtName.Text = string.Empty;
            m_txtEmail.Text = string.Empty;
            m_txtPassword.Text = string.Empty;
            m_txtPswConfirm.Text = string.Empty;
        }

        protected void m_btnSubmit_Click(object sender, EventArgs e)
        {
            User objUser = null;
            IList<User> objUserList = null;
            UserBusiness objUserBusiness = null;

            try
            {
                objUser = new User();
                objUserBusiness = new UserBusiness();
                // Loads every user so that the duplicate-email check below can run in memory.
                objUserList = objUserBusiness.GetAll();

                if(m_txtPassword.Text == m_txtPswConfirm.Text)
                {
                    objUser.Name = m_txtName.Text;
                    objUser.Email = m_txtEmail.Text.Trim();
                    // The password is trimmed before hashing, so outer spaces are not part of the
                    // stored hash, while the match check above compares the untrimmed texts.
                    objUser.Password = UserBusiness.HashPassword(m_txtPassword.Text.Trim());
                    // The match is exact and case-sensitive on the trimmed address, so A@x and a@x
                    // count as two different emails.
                    objUserList = objUserList.Where(u => u.Email == m_txtEmail.Text.Trim()).ToList<User>();
                    if (objUserList.Count == 0)
                    {
                        // The user is stored before the welcome mail goes out. A mail failure is
                        // caught inside SendEmailConfirmation and does not undo the insert.
                        objUserBusiness.Insert(objUser);
                        SendEmailConfirmation(objUser);
                        MessageBox.Show(this.Page, MessageBoxType.Success, "User created with success");
                    }
                    else
                    {
                        MessageBox.Show(this.Page, MessageBoxType.Warning, "This e-mail was already registered");
                    }
                }
                else
                {
                    MessageBox.Show(this.Page, MessageBoxType.Warning, "The password typed doesen't match with the password confirmation");
                }


            }
            catch
            {
                MessageBox.Show(this.Page, MessageBoxType.Error, "Some Error occurred while processing your request");
            }
        }

        /// <summary>
        /// Sends the welcome mail from the site's contact address to the new user, with their name
        /// and login email. Errors are shown as an alert here rather than thrown to the caller.
        /// </summary>
        private void SendEmailConfirmation(User user)
        {
            try
            {
                using (System.Net.Mail.MailMessage email = new System.Net.Mail.MailMessage())
                {
                    email.From = new System.Net.Mail.MailAddress("contact@timemanager.example", "Time Manager");
                    email.To.Add(user.Email);
                    email.Subject = "Welcome to the Time Manager System";
                    email.Body = string.Format("Welcome {0}, \n\t This is your account confirmation, please feel free to contact us.\n\n\t Login: {1}", user.Name, user.Email);

                    using (System.Net.Mail.SmtpClient SmtpServer = new System.Net.Mail.SmtpClient())
                    {
                        SmtpServer.EnableSsl = true;
                        SmtpServer.DeliveryMethod = System.Net.Mail.SmtpDeliveryMethod.Network;
                        SmtpServer.Send(email);
                    }
                }
            }
            catch
            {
                MessageBox.Show(this.Page, MessageBoxType.Error, "Some Error occurred while processing your request");
            }
        }        
    }
}
