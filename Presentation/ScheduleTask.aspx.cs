/*
 * Lets a signed-in user mark a calendar day as a task date, add named tasks to it and delete
 * checked tasks. Each handler takes the user from the session and reloads that user's task dates.
 * It then keeps only those equal to the calendar's selected date. The handlers show or hide the
 * task-name panel, the checklist and the total label to match that day. A day must be added before
 * tasks can be added to it.
 */
namespace Presentation
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web.UI.WebControls;
    using Business.Concrete;
    using Model.Models;
    using Presentation.Util;

    public partial class ScheduleTask : System.Web.UI.Page
    {
        private User _user = null;
        private IList<System.Web.UI.WebControls.CheckBox> _checkBoxList = null;

        protected void Page_Load(object sender, EventArgs e)
        {
            _checkBoxList = new List<System.Web.UI.WebControls.CheckBox>();
            if (!Page.IsPostBack)
            {
                m_txtTaskDate.Text = string.Empty;
                _user = (User)Session[Constants.UserSession];
                if (_user == null)
                {
                    // Redirect ends the request, so the defaults below are set only for a
                    // signed-in user.
                    Response.Redirect("Login.aspx");
                }

                // Writes the two-digit day, full month name and four-digit year, separated by
                // commas, and starts the calendar on today.
                m_txtTaskDate.Text = string.Format("{0:dd, MMMM, yyyy}", DateTime.Now);
                m_cldTaskDate.SelectedDate = DateTime.Now;
                m_btnAddTask.Enabled = true;
            }            
        }

        /// <summary>
        /// DayRender fires for every day cell the calendar draws. The text box therefore follows
        /// the selected date on each render, including after a postback changes it.
        /// </summary>
        protected void m_cldTaskDate_DayRender(object sender, System.Web.UI.WebControls.DayRenderEventArgs e)
        {
            m_txtTaskDate.Text = string.Format("{0:dd, MMMM, yyyy}", m_cldTaskDate.SelectedDate.Date);
        }

        /// <summary>
        /// Creates a task date for the selected day and reveals the task-name box and Ok button. A
        /// day already stored throws, and the message is shown as an alert. With no session user
        /// nothing happens.
        /// </summary>
        protected void m_btnAddTask_Click(object sender, EventArgs e)
        {
            User user = (User)Session[Constants.UserSession];
            TaskDate taskDate = null;
            IList<TaskDate> taskDateList = null;
            try
            {
                TaskDateBusiness taskDateBusiness = new TaskDateBusiness();
                if (user != null)
                {
                    taskDateList = taskDateBusiness.GetByUser(user);
                    if (taskDateList != null)
                    {
                        // Stored dates must equal the selection's date part exactly, time
                        // included, to count as already scheduled.
                        taskDateList = taskDateList.Where(tl => tl.Date == m_cldTaskDate.SelectedDate.Date).ToList();
                        if (taskDateList.Count == 0)
                        {
                            taskDate = new TaskDate
                            {
                                UserId = user.Id,
                                Date = m_cldTaskDate.SelectedDate.Date
                            };
                            taskDateBusiness.Insert(taskDate);
                            m_lblTaskName.Visible = true;
                            m_txtTaskName.Visible = true;
                            m_btnOk.Visible = true;
                        }
                        else
                        {
                            throw new Exception("The selected date was already scheduled");
                        }
                    }
                    else
                    {
                        // A null list is treated as no dates at all, so the day is inserted
                        // without the duplicate check.
                        taskDate = new TaskDate
                        {
                            UserId = user.Id,
                            Date = m_cldTaskDate.SelectedDate.Date
                        };
                        taskDateBusiness.Insert(taskDate);
                        m_lblTaskName.Visible = true;
                        m_txtTaskName.Visible = true;
                        m_btnOk.Visible = true;
                    }
                }                
            }
            catch (Exception ex)
            {
                WebComponents.MessageBox.Show(this.Page, WebComponents.MessageBoxType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Adds one task under the selected day's task date. It then appends the last task from the
        /// reread list to the checklist and sets the total to that list's size.
        /// </summary>
        protected void m_btnOk_Click(object sender, EventArgs e)
        {
            if (Session[Constants.UserSession] == null)
            {
                Response.Redirect("Login.aspx");
                return;
            }
            TaskDateBusiness taskDateBusiness = new TaskDateBusiness();
            IList<TaskDate> taskDateList = taskDateBusiness.GetByUser((User)Session[Constants.UserSession]);
            TaskBusiness taskBusiness = new TaskBusiness();
            Task task = null;
            try
            {
                if (taskDateList != null)
                {
                    taskDateList = taskDateList.Where(t => t.Date == m_cldTaskDate.SelectedDate.Date).ToList();
                }
                // A task is stored only when exactly one task date matches. With none, First below
                // throws and the generic alert appears. A null list also ends in that alert.
                if (taskDateList.Count == 1)
                {
                    task = new Task
                    {
                        Description = m_txtTaskName.Text,
                        TaskDateId = taskDateList.First().Id
                    };
                    taskBusiness.Insert(task);
                    m_btnDelete.Visible = true;
                }

                // The total is taken from the stored tasks for that date, not from the checklist
                // items.
                IList<Task> list = taskBusiness.GetByTaskDate(taskDateList.First());
                ListItem item = new ListItem(list.Last().Description, list.Last().Id.ToString());                                
                m_cblTasks.Items.Add(item);
                m_lblTotalTasks.Text = list.Count.ToString();
            }
            catch
            {
                WebComponents.MessageBox.Show(this.Page, WebComponents.MessageBoxType.Error, "Some error occurred while processing your request");
            }
        }

        /// <summary>
        /// Clears the panel and the checklist, then rebuilds them for the new day. Exactly one task
        /// date shows its tasks and disables Add; any other count enables Add and sets the total to
        /// 0.
        /// </summary>
        protected void m_cldTaskDate_SelectionChanged(object sender, EventArgs e)
        {
            if (Session[Constants.UserSession] == null)
            {
                Response.Redirect("Login.aspx");
                return;
            }
            m_lblTaskName.Visible = false;            
            m_txtTaskName.Visible = false;
            m_btnOk.Visible = false;
            m_cblTasks.Items.Clear();
            m_btnDelete.Visible = false;

            IList<TaskDate> taskDateList = null;
            IList<Task> taskList = null;
            TaskDateBusiness taskDateBusiness = new TaskDateBusiness();
            taskDateList = taskDateBusiness.GetByUser((User)Session[Constants.UserSession]);
            if (taskDateList != null)
            {
                taskDateList = taskDateList.Where(tl => tl.Date == m_cldTaskDate.SelectedDate.Date).ToList();
                if (taskDateList.Count == 1)
                {
                    m_lblTaskName.Visible = true;
                    m_txtTaskName.Visible = true;
                    m_btnOk.Visible = true;
                    // Add is disabled because this day is already stored, and adding it again
                    // would raise the duplicate exception.
                    m_btnAddTask.Enabled = false;
                    taskList = GetTasks(taskDateList.First());
                    if (taskList != null)
                    {
                        m_btnDelete.Visible = true;
                        m_lblTotalTasks.Text = taskList.Count.ToString();
                        foreach (Task task in taskList)
                        {                            
                            ListItem item = new ListItem(task.Description, task.Id.ToString());                                
                            m_cblTasks.Items.Add(item);
                        }
                    }
                }
                else
                {
                    m_btnAddTask.Enabled = true;
                    m_lblTotalTasks.Text = "0";
                }
            }
        }

        protected void m_cblTasks_DataBound(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Returns the TaskBusiness list as it is, null included, so callers check for null.
        /// </summary>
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

        protected void m_cldTaskDate_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Deletes the checked tasks. It first collects the Ids of the tasks under the user's task
        /// dates for the selected day and skips any checked Id outside that set. Posted values can
        /// therefore remove only the user's own tasks for that day.
        /// </summary>
        protected void m_btnDelete_Click(object sender, EventArgs e)
        {
            TaskBusiness taskBusiness = new TaskBusiness();
            Task task = null;
            IList<ListItem> itensToRemove = new List<ListItem>();
            try
            {
                HashSet<int> ownTaskIds = new HashSet<int>();
                IList<TaskDate> taskDateList = new TaskDateBusiness().GetByUser((User)Session[Constants.UserSession]);
                if (taskDateList != null)
                {
                    foreach (TaskDate taskDate in taskDateList.Where(td => td.Date == m_cldTaskDate.SelectedDate.Date))
                    {
                        IList<Task> taskList = GetTasks(taskDate);
                        if (taskList != null)
                        {
                            foreach (Task ownTask in taskList)
                            {
                                ownTaskIds.Add(ownTask.Id);
                            }
                        }
                    }
                }

                foreach (ListItem item in m_cblTasks.Items)
                {
                    if (item.Selected)
                    {
                        int taskId = Convert.ToInt32(item.Value);
                        if (!ownTaskIds.Contains(taskId))
                        {
                            continue;
                        }
                        task = new Task
                        {
                            Id = taskId
                        };
                        taskBusiness.Delete(task);
                        itensToRemove.Add(item);
                    }
                }
                // Removal waits until after the loop, since changing Items while the foreach
                // enumerates it would throw.
                foreach(ListItem item in itensToRemove)
                {
                     m_cblTasks.Items.Remove(item);
                }
                // The new total is the label value minus the removed count: 5 shown and 2 deleted
                // gives 3. A non-numeric label makes Convert throw and shows the generic alert.
                int totalTasks = Convert.ToInt32(m_lblTotalTasks.Text);
                int tasksRemaining = totalTasks - itensToRemove.Count;
                m_lblTotalTasks.Text = tasksRemaining.ToString();
            }
            catch
            {
                Presentation.WebComponents.MessageBox.Show(this.Page, Presentation.WebComponents.MessageBoxType.Error, "Some error occurred while processing your request");
            }

        }
    }
}
