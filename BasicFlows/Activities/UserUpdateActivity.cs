/*
 * Workflow step that passes the User bound to InArg to a new UserContext's Update. As a
 * CodeActivity, it is complete when Execute returns.
 */
using System.Activities;
using Model.Models;
using Persistence;

namespace BasicFlows.Activities
{
    public sealed class UserUpdateActivity : CodeActivity
    {
        public InArgument<User> InArg { get; set; }

        protected override void Execute(CodeActivityContext context)
        {
            Model.Models.User user = context.GetValue(InArg);
            Persistence.UserContext uc = new UserContext();
            uc.Update(user);
        }
    }
}
