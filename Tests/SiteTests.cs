/*
 * Drives the site's pages over HTTP through WebSession, as a browser would, and checks what they
 * show, store and mail. Users are made directly through UserBusiness, with a hashed password and a
 * GUID email, and are then signed in through the Login page. ScheduledToday schedules a day and
 * adds tasks through the ScheduleTask page, giving later steps a day to work on. Results are read
 * from the returned HTML (labels by their generated client id, alerts from script) and
 * cross-checked through the business classes and, for registration, through MailTests.MailTo.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Business.Concrete;
using Model.Models;
using Xunit;

namespace TimeManager.Tests
{
    /// <summary>
    /// The pages' jobs through HTTP against the site that tools/test.sh starts.
    /// </summary>
    public class SiteTests
    {
        /// <summary>
        /// The default matches the "pw1" that ScheduledToday and most tests sign in with; the
        /// stored value is HashPassword's output, the form the site's sign-in compares against.
        /// </summary>
        private static User NewUser(string password = "pw1")
        {
            string email = Guid.NewGuid().ToString("N") + "@example.com";
            new UserBusiness().Insert(new User { Name = "Dora", Email = email, Password = UserBusiness.HashPassword(password) });
            return new UserBusiness().GetAll().Single(u => u.Email == email);
        }

        private static string Text(WebSession session, string id)
        {
            // Labels render with ASP.NET's client id, which is the content placeholder prefix
            // ctl00_m_cphContent_ followed by the control id. The text up to the next tag is
            // captured, and a control that is not found gives an empty string.
            return Regex.Match(session.Html, "id=\"ctl00_m_cphContent_" + id + "\"[^>]*>([^<]*)<").Groups[1].Value;
        }

        private static WebSession ScheduledToday(User user, params string[] tasks)
        {
            // Signs in with "pw1", so this only works for users made with NewUser's default
            // password.
            WebSession session = new WebSession().SignIn(user.Email, "pw1");
            // Add Task schedules the calendar's selected date, which the later tests treat as
            // today; each OK then posts one task name.
            session.Get("ScheduleTask.aspx").Click("m_btnAddTask");
            foreach (string task in tasks)
            {
                session.Click("m_btnOk", "m_txtTaskName", task);
            }
            return session;
        }

        [Fact]
        public void HomeShowsTheNavigation()
        {
            string html = new WebSession().Get("Home.aspx").Html;
            // Each link is matched as a bare relative href, so the navigation must link to pages
            // by file name.
            foreach (string page in new[] { "Home", "Register", "Login", "Dashboard", "ReportTasks", "Contact" })
            {
                Assert.Contains("href=\"" + page + ".aspx\"", html);
            }
        }

        [Fact]
        public void RegisterStoresTheUser()
        {
            string email = Guid.NewGuid().ToString("N") + "@example.com";
            WebSession session = new WebSession().Get("Register.aspx")
                .Click("m_btnSubmit", "m_txtName", "Eve", "m_txtEmail", email, "m_txtPassword", "pw1", "m_txtPswConfirm", "pw1");
            Assert.Equal("User created with success", session.Alert);
            User stored = new UserBusiness().GetAll().Single(u => u.Email == email);
            Assert.Equal("Eve", stored.Name);
            // The stored value must differ from the typed password and still pass CheckPassword,
            // so registration stores a hash.
            Assert.NotEqual("pw1", stored.Password);
            Assert.True(UserBusiness.CheckPassword("pw1", stored.Password));
            string mail = MailTests.MailTo(email).Single();
            Assert.Contains("Subject: Welcome to the Time Manager System", mail);
            Assert.Contains("Welcome Eve,", mail);
            Assert.Contains("Login: " + email, mail);
            // The welcome mail must not mention a password at all.
            Assert.DoesNotContain("Password", mail);

            // Registering the same email a second time must be refused.
            session.Get("Register.aspx").Click("m_btnSubmit", "m_txtName", "Eve", "m_txtEmail", email, "m_txtPassword", "pw1", "m_txtPswConfirm", "pw1");
            Assert.Equal("This e-mail was already registered", session.Alert);
        }

        [Fact]
        public void RegisterWarnsOfAPasswordMismatchAndClearEmptiesTheFields()
        {
            string email = Guid.NewGuid().ToString("N") + "@example.com";
            WebSession session = new WebSession().Get("Register.aspx")
                .Click("m_btnSubmit", "m_txtName", "Eve", "m_txtEmail", email, "m_txtPassword", "pw1", "m_txtPswConfirm", "pw2");
            Assert.Contains("match with the password confirmation", session.Alert);
            // A password mismatch must store no user.
            Assert.DoesNotContain(new UserBusiness().GetAll(), u => u.Email == email);

            // Clear is posted with the fields filled in, and the returned page must not echo them
            // back as values.
            session.Click("m_btnClear", "m_txtName", "Eve", "m_txtEmail", email);
            Assert.DoesNotContain(email, session.Html);
            Assert.DoesNotContain("value=\"Eve\"", session.Html);
        }

        [Fact]
        public void SignInOpensTheDashboardWithTheUsersName()
        {
            User user = NewUser();
            WebSession session = new WebSession().SignIn(user.Email, "pw1");
            Assert.EndsWith("/Dashboard.aspx", session.Url);
            Assert.Equal("Dora", Text(session, "m_lblUserName"));

            // The scheduling link is an image button, which posts the click point as .x and .y
            // fields rather than its own name, so no button name is given.
            session.Click(null, "m_imgScheduledTask.x", "3", "m_imgScheduledTask.y", "3");
            Assert.EndsWith("/ScheduleTask.aspx", session.Url);
        }

        [Fact]
        public void SignInWithAWrongPasswordShowsTheAlert()
        {
            User user = NewUser();
            WebSession session = new WebSession().SignIn(user.Email, "wrong");
            Assert.EndsWith("/Login.aspx", session.Url);
            Assert.Equal("Email or Password incorrect", session.Alert);
        }

        [Fact]
        public void PagesWithoutASessionGoToLogin()
        {
            // A fresh session has no cookie, so each page that needs a signed-in user must send it
            // to Login.
            foreach (string page in new[] { "Dashboard", "ScheduleTask", "TaskWork", "ReportTasks", "Settings" })
            {
                Assert.EndsWith("/Login.aspx", new WebSession().Get(page + ".aspx").Url);
            }
        }

        [Fact]
        public void ScheduleTaskAddsTheDayAndItsTasksAndDeletesTheSelectedOnes()
        {
            User user = NewUser();
            WebSession session = ScheduledToday(user, "Write report", "Read mail");
            Assert.Equal("2", Text(session, "m_lblTotalTasks"));

            // The calendar's postback argument is the number of days from the base date written
            // here (the base used by ASP.NET's Calendar); a date four days after it gives "4".
            session.Get("ScheduleTask.aspx").PostBack("m_cldTaskDate", (DateTime.Today - new DateTime(2000, 1, 1)).Days.ToString());
            Assert.Equal("2", Text(session, "m_lblTotalTasks"));
            Assert.Contains("Write report", session.Html);
            Assert.Contains("Read mail", session.Html);

            // The task checkboxes render as m_cblTasks$N with the task id as value; posting the
            // first one's id selects it for deletion.
            string firstTaskId = Regex.Match(session.Html, "m_cblTasks\\$0\" value=\"(\\d+)\"").Groups[1].Value;
            session.Click("m_btnDelete", "m_cblTasks$0", firstTaskId);
            Assert.Equal("1", Text(session, "m_lblTotalTasks"));
            // The user has only the day just scheduled, so Single finds it.
            TaskDate taskDate = new TaskDateBusiness().GetByUser(user).Single();
            Assert.Equal(new[] { "Read mail" }, new TaskBusiness().GetByTaskDate(taskDate).Select(t => t.Description));

            // Once the cookie has expired the site no longer knows the user, so adding a task must
            // send the browser to Login instead of storing it.
            session.ExpireSession().Click("m_btnOk", "m_txtTaskName", "Late");
            Assert.EndsWith("/Login.aspx", session.Url);
        }

        [Fact]
        public void ScheduleTaskRefusesADayAlreadyScheduled()
        {
            WebSession session = ScheduledToday(NewUser());
            // A second Add Task for the same date must be refused.
            session.Get("ScheduleTask.aspx").Click("m_btnAddTask");
            Assert.Equal("The selected date was already scheduled", session.Alert);
        }

        [Fact]
        public void TaskWorkStoresTheTimeOnTheNextTaskUntilNoneIsLeft()
        {
            User user = NewUser();
            WebSession session = ScheduledToday(user, "Write report", "Read mail");
            session.Get("TaskWork.aspx");
            // The page carries a client-side timer: a Start button and script that writes the
            // minutes into the timer label.
            Assert.Contains("id=\"btnStart\"", session.Html);
            Assert.Contains("document.getElementById(\"ctl00_m_cphContent_m_lblTimerMin\").innerHTML = min;", session.Html);

            // Empty hidden timer fields make the number parsing fail, and .NET's FormatException
            // message is shown as the alert.
            session.Click("m_btnTaskComplete", "m_hdnMinuteWorkTime", "", "m_hdnSecondWorktime", "");
            Assert.Equal("Input string was not in a correct format.", session.Alert);
            // Times go to the day's tasks in order. 3 min 5 s is stored as 3.05 and 3 min 50 s as
            // 3.5, so the value is the minutes, a decimal point and the seconds' digits, not a
            // fraction of a minute.
            session.Click("m_btnTaskComplete", "m_hdnMinuteWorkTime", "3", "m_hdnSecondWorktime", "5");
            session.Click("m_btnTaskComplete", "m_hdnMinuteWorkTime", "3", "m_hdnSecondWorktime", "50");
            Assert.Null(session.Alert);
            TaskDate taskDate = new TaskDateBusiness().GetByUser(user).Single();
            Assert.Equal(new float?[] { 3.05f, 3.5f }, new TaskBusiness().GetByTaskDate(taskDate).Select(t => t.TotalTime));

            // Both tasks now have a time, so a third completion finds no next task. Alert returns
            // the script's text raw, which is why the apostrophe keeps its backslash.
            session.Click("m_btnTaskComplete", "m_hdnMinuteWorkTime", "1", "m_hdnSecondWorktime", "0");
            Assert.Equal("You don\\'t have more tasks scheduled today.", session.Alert);

            session.ExpireSession().Click("m_btnTaskComplete", "m_hdnMinuteWorkTime", "1", "m_hdnSecondWorktime", "0");
            Assert.EndsWith("/Login.aspx", session.Url);
        }

        [Fact]
        public void SettingsChangeNameEmailAndPassword()
        {
            User user = NewUser();
            string email = Guid.NewGuid().ToString("N") + "@example.com";
            WebSession session = new WebSession().SignIn(user.Email, "pw1");
            session.Get("Settings.aspx").Click("m_btnSave", "m_txtName", "Frank", "m_txtEmail", email);
            Assert.Equal("Account settings apdated with success", session.Alert);

            // Ticking the change-password checkbox posts back with the checkbox as event target
            // and its value "on"; the password boxes appear only after that.
            session.PostBack("m_chkChangePassword", "", "m_chkChangePassword", "on", "m_txtName", "Frank", "m_txtEmail", email);
            Assert.Contains("m_txtOldPassword", session.Html);
            session.Click("m_btnSave", "m_chkChangePassword", "on", "m_txtName", "Frank", "m_txtEmail", email,
                "m_txtOldPassword", "pw1", "m_txtNewPassword", "pw2", "m_txtConfirmPassword", "pw2");
            Assert.Equal("Account settings apdated with success", session.Alert);
            User stored = new UserBusiness().Get(new User { Id = user.Id });
            Assert.Equal(new[] { "Frank", email }, new[] { stored.Name, stored.Email });
            Assert.True(UserBusiness.CheckPassword("pw2", stored.Password));

            // A save without the checkbox must leave the password as it was, which the next check
            // confirms with pw2.
            session.Click("m_btnSave", "m_txtName", "Frank G", "m_txtEmail", email);
            Assert.Equal("Account settings apdated with success", session.Alert);
            Assert.True(UserBusiness.CheckPassword("pw2", new UserBusiness().Get(new User { Id = user.Id }).Password));

            session.Click("m_btnCancel");
            Assert.EndsWith("/Dashboard.aspx", session.Url);
        }

        [Fact]
        public void SettingsRefuseAWrongOldPasswordAMismatchAndAnExpiredSession()
        {
            User user = NewUser();
            WebSession session = new WebSession().SignIn(user.Email, "pw1").Get("Settings.aspx");
            session.PostBack("m_chkChangePassword", "", "m_chkChangePassword", "on", "m_txtName", "Dora", "m_txtEmail", user.Email);
            session.Click("m_btnSave", "m_chkChangePassword", "on", "m_txtName", "Dora", "m_txtEmail", user.Email,
                "m_txtOldPassword", "nope", "m_txtNewPassword", "pw2", "m_txtConfirmPassword", "pw2");
            Assert.Equal("Old password is not correct", session.Alert);
            session.Click("m_btnSave", "m_chkChangePassword", "on", "m_txtName", "Dora", "m_txtEmail", user.Email,
                "m_txtOldPassword", "pw1", "m_txtNewPassword", "pw2", "m_txtConfirmPassword", "pw3");
            Assert.Contains("match with the password confirmation", session.Alert);
            // Neither refused save may have changed the stored password.
            Assert.True(UserBusiness.CheckPassword("pw1", new UserBusiness().Get(new User { Id = user.Id }).Password));

            session.ExpireSession().Click("m_btnSave", "m_txtName", "Dora", "m_txtEmail", user.Email);
            Assert.EndsWith("/Login.aspx", session.Url);
        }

        [Fact]
        public void ReportTasksReturnsTheDayAsASpreadsheet()
        {
            User user = NewUser();
            WebSession session = ScheduledToday(user, "Write report");
            TaskDate taskDate = new TaskDateBusiness().GetByUser(user).Single();
            // The drop-down's values are TaskDate ids, so the report is chosen by the day's id.
            session.Get("ReportTasks.aspx").Click("m_btnGenerateReport", "m_ddlDates", taskDate.Id.ToString());
            // Html holds the body whatever its type, so the text checks below read the report
            // itself.
            Assert.Equal("application/vnd.ms-excel", session.Response.Content.Headers.ContentType.MediaType);
            Assert.Contains("Dora Time Report", session.Html);
            Assert.Contains("Total Time (minutes)", session.Html);
            Assert.Contains("Write report", session.Html);
            Assert.Null(session.Alert);
        }

        [Fact]
        public void ReportTasksRefusesADateNotTheUsers()
        {
            User owner = NewUser();
            WebSession session = ScheduledToday(owner);
            TaskDate taskDate = new TaskDateBusiness().GetByUser(owner).Single();
            User other = NewUser();
            // History ends with the report page, Login and Dashboard, so Back(2) returns to the
            // report page. Its form now goes out under the second user's session cookie.
            session.Get("ReportTasks.aspx").SignIn(other.Email, "pw1").Back(2);
            session.Click("m_btnGenerateReport", "m_ddlDates", taskDate.Id.ToString());
            // The day belongs to the owner, not to the signed-in user, so the report is refused.
            Assert.Equal("The selected date was not found", session.Alert);
        }
    }
}
