/*
 * Runs task create, read, list, delete and update operations by starting a separate workflow
 * activity for each call and blocking until it finishes. Each method packs its input into a
 * named-argument dictionary and starts a WorkflowApplication. It then waits on an AutoResetEvent
 * that the Completed handler sets after copying out the TerminationException and, when the
 * workflow closed normally, its output. Once released, the caller rethrows any termination
 * exception, so workflow failures reach the caller as ordinary exceptions. No state is kept
 * between calls: every call builds its own event and workflow instance.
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
    public class TaskBusiness
    {
        /// <summary>
        /// Blocks the calling thread until the insert workflow completes; the dictionary key must
        /// match the input argument name that the TaskInsert activity declares.
        /// </summary>
        public void Insert(Model.Models.Task task)
        {
            AutoResetEvent syncEvent = new AutoResetEvent(false);
            Dictionary<string, object> inTask = new Dictionary<string, object>
            {
                {"InTask", task}
            };            

            var wfApp = new WorkflowApplication(new TaskInsert(), inTask);
            Exception fault = null;
            // The handler runs on the workflow's thread, not the caller's; it records the
            // termination exception, which is null when the workflow closed or was canceled, then
            // releases the waiting caller.
            wfApp.Completed = (WorkflowApplicationCompletedEventArgs e) => { fault = e.TerminationException; syncEvent.Set(); };
            wfApp.Run();
            // The captured fault is read only after this wait returns, so it holds whatever the
            // handler stored once the workflow finished.
            syncEvent.WaitOne();
            syncEvent.Dispose();
            if (fault != null)
            {
                throw fault;
            }
        }

        public Model.Models.Task Get(Model.Models.Task task)
        {
            AutoResetEvent syncEvent = new AutoResetEvent(false);
            Model.Models.Task taskOut = null;

            Dictionary<string, object> inArg = new Dictionary<string, object>
            {
                {"InArg", task}
            };

            var wfApp = new WorkflowApplication(new TaskGet(), inArg);
            Exception fault = null;
            // Output is read only in the Closed state; if the workflow was canceled, taskOut stays
            // null and null is returned with no exception.
            wfApp.Completed = (WorkflowApplicationCompletedEventArgs e) => { if (e.CompletionState == ActivityInstanceState.Closed) { taskOut = (Model.Models.Task)e.Outputs["OutArg"]; } fault = e.TerminationException; syncEvent.Set(); };
            wfApp.Run();
            syncEvent.WaitOne();
            syncEvent.Dispose();
            if (fault != null)
            {
                throw fault;
            }

            return taskOut;
        }

        public IList<Model.Models.Task> GetByTaskDate(TaskDate taskDate)
        {
            AutoResetEvent syncEvent = new AutoResetEvent(false);
            IList<Model.Models.Task> taskList = null;

            Dictionary<string, object> inArg = new Dictionary<string, object>
            {
                {"InArg", taskDate}
            };

            var wfApp = new WorkflowApplication(new TaskGetByTaskDate(), inArg);
            Exception fault = null;
            wfApp.Completed = (WorkflowApplicationCompletedEventArgs e) => { if (e.CompletionState == ActivityInstanceState.Closed) { taskList = (IList<Model.Models.Task>)e.Outputs["OutArg"]; } fault = e.TerminationException; syncEvent.Set(); };
            wfApp.Run();
            syncEvent.WaitOne();
            syncEvent.Dispose();
            if (fault != null)
            {
                throw fault;
            }

            // Returns null when the workflow did not close normally or produced no list, so
            // callers must check for null rather than an empty list.
            if (taskList != null)
            {
                return taskList;
            }

            return null;
        }

        public void Delete(Model.Models.Task task)
        {
            AutoResetEvent syncEvent = new AutoResetEvent(false);

            Dictionary<string, object> inArg = new Dictionary<string, object>
            {
                {"InArg", task}
            };

            var wfApp = new WorkflowApplication(new TaskDelete(), inArg);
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

        public void Update(Model.Models.Task task)
        {
            AutoResetEvent syncEvent = new AutoResetEvent(false);

            Dictionary<string, object> inArg = new Dictionary<string, object>
            {
                {"InArg", task}
            };

            var wfApp = new WorkflowApplication(new TaskUpdate(), inArg);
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
    }
}
