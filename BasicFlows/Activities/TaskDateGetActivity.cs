/*
 * Workflow step that fetches a stored TaskDate. The TaskDate bound to InArg is the lookup key for
 * a new TaskDateContext's Get, and the result is bound to OutArg.
 */
using System.Activities;
using Model.Models;
using Persistence;

namespace BasicFlows.Activities
{
    public sealed class TaskDateGetActivity : NativeActivity
    {
        public InArgument<TaskDate> InArg { get; set; }
        public OutArgument<TaskDate> OutArg { get; set; }

        protected override void Execute(NativeActivityContext context)
        {
            // A new context is created on each execution, and none is kept between runs.
            Persistence.TaskDateContext tdc = new TaskDateContext();
            var taskDateToGet = context.GetValue(InArg);
            var retTaskDate = tdc.Get(taskDateToGet);
            context.SetValue(OutArg, retTaskDate);
        }
    }
}
