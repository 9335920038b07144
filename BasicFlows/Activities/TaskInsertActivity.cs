/*
 * Workflow step that reads the Task bound to InTask and stores it through a new TaskContext's
 * Insert. It has no output.
 */
using System.Activities;
using Model.Models;
using Persistence;

namespace BasicFlows.Activities
{
    public sealed class TaskInsertActivity : NativeActivity
    {
        public InArgument<Task> InTask { get; set; }

        protected override void Execute(NativeActivityContext context)
        {
            Task task = context.GetValue(InTask);
            Persistence.TaskContext tc = new Persistence.TaskContext();
            tc.Insert(task);
        }
    }
}
