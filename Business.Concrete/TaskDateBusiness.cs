/*
 * Creates, reads and lists task dates through workflow activities, running each one synchronously
 * by waiting on an AutoResetEvent that the workflow's Completed handler sets. Outputs are copied
 * only from a normally closed workflow, and any termination exception is rethrown to the caller
 * after the wait.
 */
using System;
using System.Collections.Generic;
using System.Net.Mail;
using System.Activities;
using System.Threading;
using BasicFlows.Workflows;
using Model.Models;

namespace Business.Concrete
{
    public class TaskDateBusiness
    {   
        public void Insert(TaskDate taskDate)
        {
            AutoResetEvent syncEvent = new AutoResetEvent(false);
            // This workflow takes its input under the key "TaskDate", unlike the "InArg" key used
            // by Get; each key must match the argument name of its activity.
            Dictionary<string, object> inTaskDate = new Dictionary<string, object>
            {
                {"TaskDate", taskDate}
            };            

            var wfApp = new WorkflowApplication(new TaskDateInsert(), inTaskDate);
            Exception fault = null;
            wfApp.Completed = (WorkflowApplicationCompletedEventArgs e) => { fault = e.TerminationException; syncEvent.Set(); };
            wfApp.Run();
            syncEvent.WaitOne();
            syncEvent.Dispose();
            if (fault != null)
            {
                throw fault;
            }
        }

        public TaskDate Get(TaskDate taskDate)
        {
            AutoResetEvent syncEvent = new AutoResetEvent(false);
            TaskDate taskDateOut = null;

            Dictionary<string, object> inArg = new Dictionary<string, object>
            {
                {"InArg", taskDate}
            };

            var wfApp = new WorkflowApplication(new TaskDateGet(), inArg);
            Exception fault = null;
            // When the workflow is canceled rather than closed, taskDateOut stays null and Get
            // returns null without throwing.
            wfApp.Completed = (WorkflowApplicationCompletedEventArgs e) => { if (e.CompletionState == ActivityInstanceState.Closed) { taskDateOut = (TaskDate)e.Outputs["OutArg"]; } fault = e.TerminationException; syncEvent.Set(); };
            wfApp.Run();
            syncEvent.WaitOne();
            syncEvent.Dispose();
            if (fault != null)
            {
                throw fault;
            }

            return taskDateOut;
        }

        public IList<TaskDate> GetByUser(User user)
        {
            IList<TaskDate> taskDateList = null;
            AutoResetEvent syncEvent = new AutoResetEvent(false);
            Dictionary<string, object> inArg = new Dictionary<string, object>
            {
                {"User", user}
            };

            var wfApp = new WorkflowApplication(new TaskDateGetByUser(), inArg);
            Exception fault = null;
            // The list comes from the output named "TaskDateList", not "OutArg" as in Get; null is
            // returned below when the workflow ends in any state other than Closed.
            wfApp.Completed = (WorkflowApplicationCompletedEventArgs e) => { if (e.CompletionState == ActivityInstanceState.Closed) { taskDateList = (IList<TaskDate>)e.Outputs["TaskDateList"]; } fault = e.TerminationException; syncEvent.Set(); };
            wfApp.Run();
            syncEvent.WaitOne();
            syncEvent.Dispose();
            if (fault != null)
            {
                throw fault;
            }

            if (taskDateList != null)
            {
                return taskDateList;
            }

            return null;
        }
    }
}
