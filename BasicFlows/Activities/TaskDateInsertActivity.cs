/*
 * Workflow step that saves the TaskDate bound to its input through a new TaskDateContext. It
 * declares no output argument.
 */
using System.Activities;
using Model.Models;
using Persistence;

namespace BasicFlows.Activities
{
    public sealed class TaskDateInsertActivity : NativeActivity
    {
        public InArgument<TaskDate> TaskDate { get; set; }

        protected override void Execute(NativeActivityContext context)
        {
            var taskDate = context.GetValue(TaskDate);
            Persistence.TaskDateContext tdc = new TaskDateContext();
            tdc.Insert(taskDate);
        }
    }
}
