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
        public void Insert(Model.Models.Task task)
        {
            AutoResetEvent syncEvent = new AutoResetEvent(false);
            Dictionary<string, object> inTask = new Dictionary<string, object>
            {
                {"InTask", task}
            };            

            var wfApp = new WorkflowApplication(new TaskInsert(), inTask);
            wfApp.Completed = (WorkflowApplicationCompletedEventArgs e) => { syncEvent.Set(); };
            wfApp.Run();
            syncEvent.WaitOne();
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
            wfApp.Completed = (WorkflowApplicationCompletedEventArgs e) => { taskOut = (Model.Models.Task)e.Outputs["OutArg"]; syncEvent.Set(); };
            wfApp.Run();
            syncEvent.WaitOne();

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
            wfApp.Completed = (WorkflowApplicationCompletedEventArgs e) => { taskList = (IList<Model.Models.Task>)e.Outputs["OutArg"]; syncEvent.Set(); };
            wfApp.Run();
            syncEvent.WaitOne();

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
            wfApp.Completed = (WorkflowApplicationCompletedEventArgs e) => { syncEvent.Set(); };
            wfApp.Run();
            syncEvent.WaitOne();
        }

        public void Update(Model.Models.Task task)
        {
            AutoResetEvent syncEvent = new AutoResetEvent(false);

            Dictionary<string, object> inArg = new Dictionary<string, object>
            {
                {"InArg", task}
            };

            var wfApp = new WorkflowApplication(new TaskUpdate(), inArg);
            wfApp.Completed = (WorkflowApplicationCompletedEventArgs e) => { syncEvent.Set(); };
            wfApp.Run();
            syncEvent.WaitOne();
        }
    }
}
