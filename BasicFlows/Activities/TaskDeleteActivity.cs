/*
 * Workflow step that hands the Task bound to InArg to a new TaskContext for deletion. It declares
 * no output argument.
 */
using System.Activities;
using Model.Models;
using Persistence;

namespace BasicFlows.Activities
{
    public sealed class TaskDeleteActivity : NativeActivity
    {
        public InArgument<Task> InArg { get; set; }

        protected override void Execute(NativeActivityContext context)
        {
            Persistence.TaskContext tc = new TaskContext();
            var task = context.GetValue(InArg);
            tc.Delete(task);
        }
    }
}
