/*
 * Composite workflow whose body is built from its XAML definition when the constructor runs. The
 * User input and the TaskDateList output are the arguments it exposes to callers.
 */
using System.Collections.Generic;
using System.Activities;
using BasicFlows.Activities;
using Model.Models;

namespace BasicFlows.Workflows
{
    public class TaskDateGetByUser : Activity
    {
        public TaskDateGetByUser()
        {
            XamlStaticHelperNamespace._XamlStaticHelper.InitializeComponent(this);
        }

        public InArgument<User> User { get; set; }
        public OutArgument<IList<TaskDate>> TaskDateList { get; set; }
    }
}
