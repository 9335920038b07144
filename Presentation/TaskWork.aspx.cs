/*
 * Runs a signed-in user's work session for today. The first load lists today's tasks, ticks and
 * locks those that already have a total time, and keeps the task list and the finished count in
 * the session. The getters expose client IDs of the timer labels, hidden fields and complete
 * button. Task Complete reads the minute and second hidden fields, saves the time on the checklist
 * item at the counter's position and advances the counter. Tasks are therefore completed in list
 * order.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Business.Concrete;
using Model.Models;
using Presentation.Util;

namespace Presentation
{
    public partial class TaskWork : System.Web.UI.Page
    {
        private User _user = null;

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                if (!Page.IsPostBack)
                {
                    // Session.Timeout is in minutes, so 480 keeps the session, with its counter
                    // and task list, alive for eight idle hours.
                    Session.Timeout = 480;
                    _user = (User)Session[Constants.UserSession];
                    int taskCounter = 0;
                    if (_user == null)
                    {
                        Response.Redirect("Login.aspx");
                    }
                    else
                    {
                        IList<Task> taskList = null;
                        TaskDateBusiness taskDateBusiness = new TaskDateBusiness();
                        IList<TaskDate> taskDateList = taskDateBusiness.GetByUser(_user);
                        // Only today's date part matches. Several matches leave the checklist
                        // empty with no message, while none raises the no-tasks alert.
                        taskDateList = taskDateList.Where(td => td.Date == DateTime.Now.Date).ToList();

                        if (taskDateList.Count > 0)
                        {
                            if (taskDateList.Count == 1)
                            {
                                taskList = GetTasks(taskDateList.First());
                                if (taskList != null && taskList.Count > 0)
                                {
                                    foreach (Task task in taskList)
                                    {
                                        ListItem item = new ListItem(task.Description, task.Id.ToString());
                                        // A task with a total time counts as done, and the count
                                        // of such tasks becomes the index of the next task to
                                        // complete.
                                        if (task.TotalTime != null)
                                        {
                                            item.Selected = true;
                                            item.Enabled = false;
                                            m_cblTasks.Items.Add(item);
                                            taskCounter++;
                                        }
                                        else
                                        {
                                            m_cblTasks.Items.Add(item);
                                        }
                                    }
                                    // Kept so later clicks can copy Description and TaskDateId
                                    // without reloading. Its order must match the checklist items.
                                    Session[Constants.TaskListSession] = taskList;
                                }
                                else
                                {
                                    throw new Exception("You don't have any tasks scheduled today");
                                }
                            }
                        }
                        else
                        {
                            throw new Exception("You don't have any tasks scheduled today");
                        }
                    }

                    // An exception above skips this line; Convert.ToInt32 of a missing session
                    // value later gives 0.
                    Session[Constants.TaskCounter] = taskCounter;
                }
            }
            catch (Exception ex)
            {
                WebComponents.MessageBox.Show(this.Page, WebComponents.MessageBoxType.Error, ex.Message);
            }

            m_btnTaskComplete.Attributes.Add("OnClick", string.Format("document.getElementById(\"{0}\").disabled = false;","btnStart"));
        }

        private IList<Task> GetTasks(TaskDate taskDate)
        {
            TaskBusiness taskBusiness = new TaskBusiness();
            IList<Task> taskList = taskBusiness.GetByTaskDate(taskDate);
            if (taskList != null)
            {
                return taskList;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// ClientID gives the rendered id, which differs from the server id inside a master page's
        /// content placeholder.
        /// </summary>
        protected string getMinutesClientID()
        {
            return m_lblTimerMin.ClientID;
        }

        protected string getSecondsClientID()
        {
            return m_lblTimeSec.ClientID;
        }

        public string getSecondHiddenFieldName()
        {
            return m_hdnSecondWorktime.ClientID;
        }

        public string getMinuteHiddenFieldName()
        {
            return m_hdnMinuteWorkTime.ClientID;
        }


        public string getButtonTaskCompleteClientID()
        {
            return m_btnTaskComplete.ClientID;
        }

        protected void m_hdnMinuteWorkTime_ValueChanged(object sender, EventArgs e)
        {
        }

        protected void m_btnTaskComplete_Click(object sender, EventArgs e)
        {
            if (Session[Constants.UserSession] == null)
            {
                Response.Redirect("Login.aspx");
                return;
            }
            try
            {
                // Both hidden fields must hold integers, and empty or non-numeric values make
                // Convert throw and show the error alert.
                int min = Convert.ToInt32(m_hdnMinuteWorkTime.Value);
                int sec = Convert.ToInt32(m_hdnSecondWorktime.Value);
                // Minutes and seconds as m.ss: 3 min 5 s is 3.05, 3 min 50 s is 3.50.
                string time = string.Format("{0}.{1:00}", min, sec);
                int counter = Convert.ToInt32(Session[Constants.TaskCounter]);
                IList<Task> taskList = (List<Task>)Session[Constants.TaskListSession];
                // The counter indexes both the checklist and the session list. Once it reaches the
                // item count, the no-more-tasks message is shown.
                if (counter < m_cblTasks.Items.Count)
                {
                    m_cblTasks.Items[counter].Selected = true;
                    m_cblTasks.Items[counter].Enabled = false;
                    TaskBusiness taskBusiness = new TaskBusiness();
                    // The invariant culture keeps the dot as the decimal separator, so "3.05"
                    // becomes 3.05 whatever the server culture is.
                    Task task = new Task
                    {
                        Id = Convert.ToInt32(m_cblTasks.Items[counter].Value),
                        TaskDateId = taskList[counter].TaskDateId,
                        Description = taskList[counter].Description,
                        TotalTime = Convert.ToSingle(time, CultureInfo.InvariantCulture)
                    };
                    taskBusiness.Update(task);                    
                    // The counter advances only after Update succeeds, so after a failed update
                    // the same index is used on the next click.
                    counter++;
                    Session[Constants.TaskCounter] = counter;
                }
                else
                {
                    throw new Exception("You don't have more tasks scheduled today.");
                }
            }
            catch (Exception ex)
            {
                WebComponents.MessageBox.Show(this.Page, WebComponents.MessageBoxType.Error, ex.Message);
            }
        }
    }
}
