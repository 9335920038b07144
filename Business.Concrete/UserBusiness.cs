/*
 * Manages users through workflow activities run synchronously, and issues account confirmations
 * with freshly generated passwords. Each data method starts a WorkflowApplication, blocks on an
 * AutoResetEvent until its Completed handler fires, then rethrows any termination exception.
 * SendEmailConfirmation reuses the get-all workflow to find the user by email, then calls Update
 * and HashPassword before mailing the plain password. Password hashes are stored as Base64 salt, a
 * colon and Base64 PBKDF2 output, and CheckPassword splits that format to recompute the hash with
 * the stored salt.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using System.Security.Cryptography;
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
            Exception fault = null;
            wfApp.Completed = (WorkflowApplicationCompletedEventArgs e) => { fault = e.TerminationException; syncEvent.Set(); };
            wfApp.Run();
            syncEvent.WaitOne();
            syncEvent.Dispose();
            if (fault != null)
            {
                throw fault;
            }
        }

        public IList<User> GetAll ()
        {
            AutoResetEvent syncEvent = new AutoResetEvent(false);
            IList<User> userList = null;

            var wfApp = new WorkflowApplication(new UserGetAll());
            Exception fault = null;
            wfApp.Completed = (WorkflowApplicationCompletedEventArgs e) => { if (e.CompletionState == ActivityInstanceState.Closed) { userList = (IList<User>)e.Outputs["UserList"]; } fault = e.TerminationException; syncEvent.Set(); };
            wfApp.Run();
            syncEvent.WaitOne();
            syncEvent.Dispose();
            if (fault != null)
            {
                throw fault;
            }

            if (userList != null)
            {
                return userList;
            }

            return null;
        }

        public User Get(User usr)
        {
            AutoResetEvent syncEvent = new AutoResetEvent(false);
            // Unlike the other getters, this starts as an empty User, so a workflow that ends
            // without closing returns that empty object instead of null.
            var user = new Model.Models.User();

            Dictionary<string, object> inUser = new Dictionary<string, object>
            {
                {"InUser", usr}
            };

            var wfApp = new WorkflowApplication(new UserGet(), inUser);
            Exception fault = null;
            wfApp.Completed = (WorkflowApplicationCompletedEventArgs e) => { if (e.CompletionState == ActivityInstanceState.Closed) { user = ((User)e.Outputs["OutUser"]); } fault = e.TerminationException; syncEvent.Set(); };
            wfApp.Run();
            syncEvent.WaitOne();
            syncEvent.Dispose();
            if (fault != null)
            {
                throw fault;
            }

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
            Exception fault = null;
            wfApp.Completed = (WorkflowApplicationCompletedEventArgs e) => { fault = e.TerminationException; syncEvent.Set(); };
            wfApp.Run();
            syncEvent.WaitOne();
            syncEvent.Dispose();
            if (fault != null)
            {
                throw fault;
            }
        }

        /// <summary>
        /// Throws a plain Exception when the email matches zero or several users; when the workflow
        /// ends without closing, userList stays null and the method returns without sending
        /// anything.
        /// </summary>
        public void SendEmailConfirmation(User user)
        {
            try
            {
                AutoResetEvent syncEvent = new AutoResetEvent(false);
                var wfApp = new WorkflowApplication(new UserGetAll());
                IList<User> userList = null;
                Exception fault = null;
                wfApp.Completed = (WorkflowApplicationCompletedEventArgs e) => { if (e.CompletionState == ActivityInstanceState.Closed) { userList = (IList<User>)e.Outputs["UserList"]; } fault = e.TerminationException; syncEvent.Set(); };
                wfApp.Run();
                syncEvent.WaitOne();
                syncEvent.Dispose();
                if (fault != null)
                {
                    throw fault;
                }

                if (userList != null)
                {
                    // The match uses string equality, so it is case-sensitive and exact.
                    userList = userList.Where(u => u.Email == user.Email).ToList();
                    if (userList.Count == 1)
                    {
                        // The stored password is a hash, so a new password is made, stored and mailed.
                        string password = Convert.ToBase64String(RandomBytes(9));
                        // Nine random bytes give exactly twelve Base64 characters with no padding.
                        // Only Id, Name, Email and the new hash are set on the object passed to
                        // Update, and Update runs before the mail is sent, so if Send throws the
                        // new hash is already stored.
                        Update(new User { Id = userList[0].Id, Name = userList[0].Name, Email = userList[0].Email, Password = HashPassword(password) });
                        using (var message = new MailMessage())
                        {
                            message.From = new MailAddress("no-reply@mailer.example", "Time Manager");
                            message.To.Add(userList[0].Email);
                            message.Subject = "[Time Manager System] Account Confirmation";
                            message.Body = string.Format("Hello {0}, \n\t This is your account confirmation, please feel free to contact us.\n\n\t Login: {1} \n\t Password: {2}", userList[0].Name, userList[0].Email, password);
                            // No host, port or credentials are set here, so SmtpClient takes them
                            // from the application's mail settings configuration; SSL is forced
                            // on.
                            using (var sCli = new SmtpClient())
                            {
                                sCli.EnableSsl = true;
                                sCli.DeliveryMethod = SmtpDeliveryMethod.Network;
                                sCli.Send(message);
                            }
                        }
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

        /// <summary>
        /// Salted PBKDF2 (HMAC-SHA256) hash of a password, stored as "salt:hash" in Base64.
        /// </summary>
        public static string HashPassword(string password)
        {
            // A new 16-byte salt per call makes two hashes of the same password differ, so
            // checking must reuse the salt stored in the hash string.
            return HashPassword(password, RandomBytes(16));
        }

        public static bool CheckPassword(string password, string passwordHash)
        {
            // A null hash becomes an empty string, which splits into one part and is rejected; a
            // first part that is not valid Base64 makes FromBase64String throw.
            string[] parts = (passwordHash ?? string.Empty).Split(':');
            if (parts.Length != 2)
            {
                return false;
            }
            string computed = HashPassword(password, Convert.FromBase64String(parts[0]));
            // Starting from the length XOR and OR-ing every character difference means the loop
            // never stops early, so its running time does not depend on where the strings first
            // differ; any difference leaves a nonzero value.
            int difference = computed.Length ^ passwordHash.Length;
            for (int i = 0; i < computed.Length && i < passwordHash.Length; i++)
            {
                difference |= computed[i] ^ passwordHash[i];
            }
            return difference == 0;
        }

        private static string HashPassword(string password, byte[] salt)
        {
            using (var pbkdf2 = new Rfc2898DeriveBytes(password, salt, 10000, HashAlgorithmName.SHA256))
            {
                // With a 16-byte salt and 32 derived bytes the result is 24 Base64 characters, a
                // colon, then 44 characters: 69 in all. The iteration count and hash algorithm are
                // not stored, so changing either here makes every existing hash fail
                // CheckPassword.
                return Convert.ToBase64String(salt) + ":" + Convert.ToBase64String(pbkdf2.GetBytes(32));
            }
        }

        private static byte[] RandomBytes(int count)
        {
            byte[] bytes = new byte[count];
            using (var random = new RNGCryptoServiceProvider())
            {
                random.GetBytes(bytes);
            }
            return bytes;
        }
    }
}
