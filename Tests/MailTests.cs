/*
 * Checks the mails the site sends by reading them as files from a maildir. MailTo reads every
 * stored message and keeps those whose X-RcptTo header names the recipient. The tests drive the
 * pages through WebSession and then search the headers and body of the matching message.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Business.Concrete;
using Model.Models;
using Xunit;

namespace TimeManager.Tests
{
    /// <summary>
    /// The mail jobs through the pages; tools/services.sh's mail server stores what it receives in
    /// the maildir read here.
    /// </summary>
    public class MailTests
    {
        internal static string[] MailTo(string recipient)
        {
            // Messages stay in the folder, so matches include mail from earlier runs; the tests
            // use GUID addresses or subjects so that Single finds only this run's message. The
            // newlines around the header keep one address from matching inside a longer one.
            return Directory.GetFiles("/var/lib/timemanager/mail/new")
                .Select(File.ReadAllText)
                .Where(m => m.Contains("\nX-RcptTo: " + recipient + "\n"))
                .ToArray();
        }

        [Fact]
        public void ForgotPasswordMailsANewPasswordThatSignsIn()
        {
            string email = Guid.NewGuid().ToString("N") + "@example.com";
            // The password is stored hashed, in the same form the site's sign-in checks against.
            new UserBusiness().Insert(new User { Name = "Gail", Email = email, Password = UserBusiness.HashPassword("pw9") });
            WebSession session = new WebSession().Get("Login.aspx").Click("m_btnForgotPsw", "m_txtEmail", email);
            Assert.Equal("Password sent to your e-mail", session.Alert);

            string mail = MailTo(email).Single();
            Assert.Contains("Subject: [Time Manager System] Account Confirmation", mail);
            Assert.Contains("Hello Gail,", mail);
            Assert.Contains("Login: " + email, mail);
            // The new password is read from the body as the first run of non-space characters
            // after "Password: ".
            string password = Regex.Match(mail, "Password: (\\S+)").Groups[1].Value;
            Assert.NotEqual("pw9", password);
            // Once the reset has run, the old password must leave the browser on Login and the
            // mailed one must open the Dashboard.
            Assert.EndsWith("/Login.aspx", new WebSession().SignIn(email, "pw9").Url);
            Assert.EndsWith("/Dashboard.aspx", new WebSession().SignIn(email, password).Url);
        }

        [Fact]
        public void ForgotPasswordForAnUnknownEmailShowsTheErrorAndSendsNothing()
        {
            string email = Guid.NewGuid().ToString("N") + "@example.com";
            WebSession session = new WebSession().Get("Login.aspx").Click("m_btnForgotPsw", "m_txtEmail", email);
            Assert.Equal("Some error occurred while processing your request", session.Alert);
            // Besides the alert, the maildir must hold nothing addressed to the unknown email.
            Assert.Empty(MailTo(email));
        }

        [Fact]
        public void ContactMailsTheMessageToTheSiteAndCancelGoesHome()
        {
            string subject = "Question " + Guid.NewGuid().ToString("N");
            WebSession session = new WebSession().Get("Contact.aspx").Click("m_btnSend", "m_txtName", "Hal",
                "m_txtEmail", "hal@example.com", "m_txtSubject", subject, "m_txtMessage", "How do I report a day?");
            Assert.Equal("Email sent with success", session.Alert);

            // The contact address collects mail from every run of this test, so the GUID in the
            // subject picks out this run's message.
            string mail = MailTo("contact@timemanager.example").Single(m => m.Contains("Subject: " + subject));
            Assert.Contains("From: Hal (hal@example.com)", mail);
            Assert.Contains("How do I report a day?", mail);

            session.Click("m_btnCancel");
            Assert.EndsWith("/Home.aspx", session.Url);
        }
    }
}
