/*
 * Workflow step that passes the Task bound to InArg to a new TaskContext's Update. No result is
 * returned to the workflow.
 */
using System.Activities;
using Model.Models;
using Persistence;

namespace BasicFlows.Activities
{
    public sealed class TaskUpdateActivity : NativeActivity
    {
        public InArgument<Task> InArg { get; set; }
        protected override void Execute(NativeActivityContext context)
        {
            var task = context.GetValue(InArg);
            Persistence.TaskContext tc = new TaskContext();
            tc.Update(task);
        }
    }
}
