using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using System.Activities;
using System.Threading;
using BasicFlows.Workflows;
using Model.Models;

namespace Business.Concrete
{
    public class UserBusiness
    {
        public void Insert(User user)
        {
            AutoResetEvent syncEvent = new AutoResetEvent(false);
            Dictionary<string, object> inUser = new Dictionary<string, object>
            {
                {"User", user}
            };
            var wfApp = new WorkflowApplication(new UserInsert(), inUser);
            wfApp.Completed = (WorkflowApplicationCompletedEventArgs e) => { syncEvent.Set(); };
            wfApp.Run();
            syncEvent.WaitOne();
        }

        public IList<User> GetAll ()
        {
            AutoResetEvent syncEvent = new AutoResetEvent(false);
            IList<User> userList = null;

            var wfApp = new WorkflowApplication(new UserGetAll());
            wfApp.Completed = (WorkflowApplicationCompletedEventArgs e) => { userList = (IList<User>)e.Outputs["UserList"]; syncEvent.Set(); };
            wfApp.Run();
            syncEvent.WaitOne();

            if (userList != null)
            {
                return userList;
            }

            return null;
        }

        public User Get(User usr)
        {
            AutoResetEvent syncEvent = new AutoResetEvent(false);
            var user = new Model.Models.User();

            Dictionary<string, object> inUser = new Dictionary<string, object>
            {
                {"InUser", usr}
            };

            var wfApp = new WorkflowApplication(new UserGet(), inUser);
            wfApp.Completed = (WorkflowApplicationCompletedEventArgs e) => { user = ((User)e.Outputs["OutUser"]); syncEvent.Set(); };
            wfApp.Run();
            syncEvent.WaitOne();

            return user;
        }

        public void Update(User user)
        {
            AutoResetEvent syncEvent = new AutoResetEvent(false);

            Dictionary<string, object> inArg = new Dictionary<string, object>
            {
                { "InArg", user }
            };

            var wfApp = new WorkflowApplication(new UserUpdate(), inArg);
            wfApp.Completed = (WorkflowApplicationCompletedEventArgs e) => { syncEvent.Set(); };
            wfApp.Run();
            syncEvent.WaitOne();
        }

        public void SendEmailConfirmation(User user)
        {
            try
            {
                AutoResetEvent syncEvent = new AutoResetEvent(false);
                var wfApp = new WorkflowApplication(new UserGetAll());
                IList<User> userList = null;
                wfApp.Completed = (WorkflowApplicationCompletedEventArgs e) => { userList = (IList<User>)e.Outputs["UserList"]; syncEvent.Set(); };
                wfApp.Run();
                syncEvent.WaitOne();

                if (userList != null)
                {
                    userList = userList.Where(u => u.Email == user.Email).ToList();
                    if (userList.Count == 1)
                    {
                        var message = new MailMessage();
                        message.From = new MailAddress("no-reply@mailer.example", "Time Manager");
                        message.To.Add(userList[0].Email);
                        message.Subject = "[Time Manager System] Account Confirmation";
                        message.Body = string.Format("Hello {0}, \n\t This is your account confirmation, please feel free to contact us.\n\n\t Login: {1} \n\t Password: {2}", userList[0].Name, userList[0].Email, userList[0].Password);
                        var sCli = new SmtpClient();
                        sCli.EnableSsl = true;
                        sCli.DeliveryMethod = SmtpDeliveryMethod.Network;
                        sCli.Send(message);
                    }
                    else
                    {
                        throw new Exception();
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
