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
            Dictionary<string, object> inTaskDate = new Dictionary<string, object>
            {
                {"TaskDate", taskDate}
            };            

            var wfApp = new WorkflowApplication(new TaskDateInsert(), inTaskDate);
            wfApp.Completed = (WorkflowApplicationCompletedEventArgs e) => { syncEvent.Set(); };
            wfApp.Run();
            syncEvent.WaitOne();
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
            wfApp.Completed = (WorkflowApplicationCompletedEventArgs e) => { taskDateOut = (TaskDate)e.Outputs["OutArg"]; syncEvent.Set(); };
            wfApp.Run();
            syncEvent.WaitOne();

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
            wfApp.Completed = (WorkflowApplicationCompletedEventArgs e) => { taskDateList = (IList<TaskDate>)e.Outputs["TaskDateList"]; syncEvent.Set(); };
            wfApp.Run();
            syncEvent.WaitOne();

            if (taskDateList != null)
            {
                return taskDateList;
            }

            return null;
        }
    }
}
