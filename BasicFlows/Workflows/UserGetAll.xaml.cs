/*
 * Composite workflow built from its XAML definition in the constructor. Its only argument is the
 * UserList output.
 */
using System.Collections.Generic;
using System.Activities;
using BasicFlows.Activities;
using Model.Models;

namespace BasicFlows.Workflows
{
    public class UserGetAll : Activity
    {
        public UserGetAll()
        {
            XamlStaticHelperNamespace._XamlStaticHelper.InitializeComponent(this);
        }

        public OutArgument<IList<User>> UserList { get; set; }
    }
}
