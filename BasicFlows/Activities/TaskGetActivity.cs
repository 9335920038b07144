/*
 * Workflow step that uses the Task bound to InArg as the lookup key for a new TaskContext's Get,
 * then binds the returned Task to OutArg.
 */
using System.Activities;
using Model.Models;
using Persistence;

namespace BasicFlows.Activities
{
    public sealed class TaskGetActivity : NativeActivity
    {
        public InArgument<Task> InArg { get; set; }
        public OutArgument<Task> OutArg { get; set; }

        protected override void Execute(NativeActivityContext context)
        {
            Persistence.TaskContext tc = new TaskContext();
            var task = context.GetValue(InArg);
            var retTask = tc.Get(task);
            context.SetValue(OutArg, retTask);
        }
    }
}
