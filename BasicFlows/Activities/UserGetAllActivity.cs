/*
 * Workflow step that takes no input, fetches the user list from a new UserContext's GetAll, and
 * binds it to the UserList output argument.
 */
using System.Collections.Generic;
using System.Activities;
using Model.Models;
using Persistence;

namespace BasicFlows.Activities
{
    public sealed class UserGetAllActivity : NativeActivity<User>
    {
        public OutArgument<IList<User>> UserList { get; set; }

        protected override void Execute(NativeActivityContext context)
        {
            Persistence.UserContext uc = new UserContext();
            var userList = uc.GetAll();
            context.SetValue(UserList, userList);
        }
    }
}
