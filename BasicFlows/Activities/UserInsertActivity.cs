/*
 * Workflow step that reads the User bound to its User input and stores it through a new
 * UserContext's Insert.
 */
using System.Activities;
using Model.Models;
using Persistence;

namespace BasicFlows.Activities
{
    public sealed class UserInsertActivity : NativeActivity<User>
    {
        public InArgument<User> User { get; set; }

        protected override void Execute(NativeActivityContext context)
        {
            var user = context.GetValue(User);
            Persistence.UserContext uc = new UserContext();
            uc.Insert(user);
        }
    }
}
