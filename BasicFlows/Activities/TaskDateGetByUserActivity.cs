/*
 * Workflow step that reads a User from its input, asks a new TaskDateContext for that user's
 * TaskDate list, and binds the list to the TaskDateList output.
 */
using System.Collections.Generic;
using System.Activities;
using Model.Models;
using Persistence;

namespace BasicFlows.Activities
{
    public sealed class TaskDateGetByUserActivity : NativeActivity
    {
        public InArgument<User> User { get; set; }
        public OutArgument<IList<TaskDate>> TaskDateList { get; set; }

        protected override void Execute(NativeActivityContext context)
        {
            var user = context.GetValue(User);
            TaskDateContext taskDateContext = new TaskDateContext();
            // Whatever GetByUser returns is passed on as it is.
            var retTaskDateList = taskDateContext.GetByUser(user);
            context.SetValue(TaskDateList, retTaskDateList);
        }
    }
}
