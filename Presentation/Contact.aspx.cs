/*
 * Turns the contact form into an email sent over SMTP. Any failure is rethrown to the Send
 * handler, which then shows the error alert instead of the success alert; Cancel goes back to
 * Home.aspx.
 */
namespace Presentation
{
    using System;
    using System.Net.Mail;
    using System.Web.UI;
    using Business.Concrete;
    using Model.Models;
    using Presentation.WebComponents;

    public partial class Contact : Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        protected void m_btnSend_Click(object sender, EventArgs e)
        {
            try
            {
                SendEmailConfirmation();
                MessageBox.Show(this.Page, MessageBoxType.Success, "Email sent with success");
            }
            catch
            {
                MessageBox.Show(this.Page, MessageBoxType.Error, "Some error occurred while processing your request");
            }
        }

        protected void m_btnCancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("Home.aspx");
        }

        private void SendEmailConfirmation()
        {
            try
            {
                using (MailMessage email = new MailMessage())
                {
                    // The visitor's typed address becomes the sender, so an invalid address makes
                    // MailAddress throw and the Send handler shows the error alert.
                    email.From = new MailAddress(m_txtEmail.Text, "Time Manager");
                    email.To.Add("contact@timemanager.example");
                    email.Subject = m_txtSubject.Text;
                    email.Body = string.Format("From: {0} ({1}) \n\n {2}", m_txtName.Text, m_txtEmail.Text, m_txtMessage.Text);

                    // Host, port and credentials are not set here, so the parameterless SmtpClient
                    // takes them from the application's mail settings, with SSL required on top.
                    using (SmtpClient SmtpServer = new SmtpClient())
                    {
                        SmtpServer.EnableSsl = true;
                        SmtpServer.DeliveryMethod = SmtpDeliveryMethod.Network;
                        SmtpServer.Send(email);
                    }
                }
            }
            catch
            {
                throw;
            }
        }
    }
}
