/*
 * Workflow step that lists the Tasks for a TaskDate. The TaskDate from InArg goes to a new
 * TaskContext's GetByTaskDate, and the resulting list is bound to OutArg.
 */
using System.Collections.Generic;
using System.Activities;
using Model.Models;
using Persistence;

namespace BasicFlows.Activities
{
    public sealed class TaskGetByTaskDateActivity : NativeActivity
    {
        public InArgument<TaskDate> InArg { get; set; }
        public OutArgument<IList<Task>> OutArg { get; set; }

        protected override void Execute(NativeActivityContext context)
        {
            var taskDate = context.GetValue(InArg);
            Persistence.TaskContext tc = new TaskContext();
            var retTaskList = tc.GetByTaskDate(taskDate);
            context.SetValue(OutArg, retTaskList);
        }
    }
}
