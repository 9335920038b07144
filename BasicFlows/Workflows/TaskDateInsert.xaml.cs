/*
 * Composite workflow built from its XAML definition in the constructor. It exposes a single
 * TaskDate input argument.
 */
using System.Activities;
using BasicFlows.Activities;
using Model.Models;

namespace BasicFlows.Workflows
{
    public class TaskDateInsert : Activity
    {
        public TaskDateInsert()
        {
            XamlStaticHelperNamespace._XamlStaticHelper.InitializeComponent(this);
        }

        public InArgument<TaskDate> TaskDate { get; set; }
    }
}
