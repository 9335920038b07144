/*
 * Workflow step that looks up a User. The User bound to InUser is the key for a new UserContext's
 * Get, and the returned User is bound to OutUser.
 */
using System.Activities;
using Model.Models;
using Persistence;

namespace BasicFlows.Activities
{
    public sealed class UserGetActivity : NativeActivity
    {
        public InArgument<User> InUser { get; set; }
        public OutArgument<User> OutUser { get; set; }

        protected override void Execute(NativeActivityContext context)
        {
            Persistence.UserContext uc = new UserContext();
            var user = context.GetValue(InUser);
            var retUser = uc.Get(user);
            context.SetValue(OutUser, retUser);
        }
    }
}
