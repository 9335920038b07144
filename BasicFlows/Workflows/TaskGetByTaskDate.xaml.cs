/*
 * Composite workflow whose body is built from its XAML definition in the constructor. It exposes a
 * TaskDate input and a Task list output.
 */
using System.Collections.Generic;
using System.Activities;
using BasicFlows.Activities;
using Model.Models;

namespace BasicFlows.Workflows
{
    public class TaskGetByTaskDate : Activity
    {
        public TaskGetByTaskDate()
        {
            XamlStaticHelperNamespace._XamlStaticHelper.InitializeComponent(this);
        }

        public InArgument<TaskDate> InArg { get; set; }
        public OutArgument<IList<Task>> OutArg { get; set; }
    }
}
