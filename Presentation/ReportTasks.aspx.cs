/*
 * Lets a signed-in user download one scheduled day's tasks as a spreadsheet. The first load fills
 * the date list from the session user's task dates. Generate Report checks that the chosen date
 * belongs to that user. It then renders a heading and a two-column DataGrid to HTML and writes it
 * with an Excel content type.
 */
namespace Presentation
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using Business.Concrete;
    using Model.Models;
    using Presentation.Util;

    public partial class ReportTasks : System.Web.UI.Page
    {
        /// <summary>
        /// Not kept between requests: each postback gets a new page instance, so the click handler
        /// reads the user from the session again.
        /// </summary>
        private User _user = null;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                _user = (User)Session[Constants.UserSession];
                if (_user == null)
                {
                    Response.Redirect("Login.aspx");
                }
                else
                {
                    TaskDateBusiness taskDateBusiness = new TaskDateBusiness();
                    IList<TaskDate> taskDateList = taskDateBusiness.GetByUser(_user);
                    m_ddlDates.DataSource = taskDateList;
                    // Each item's value is the task date Id, which the report handler parses back.
                    // Its text is the Date, which becomes part of the report heading.
                    m_ddlDates.DataValueField = "Id";
                    m_ddlDates.DataTextField = "Date";
                    m_ddlDates.DataBind();
                }
            }            
        }

        protected void m_btnGenerateReport_Click(object sender, EventArgs e)
        {            
            StringWriter s = new StringWriter();
            HtmlTextWriter tw = new HtmlTextWriter(s);
            DataGrid grid = new DataGrid();
            _user = (User)Session[Constants.UserSession];
            try
            {
                int taskDateId = Convert.ToInt32(m_ddlDates.SelectedValue);
                TaskDateBusiness taskDateBusiness = new TaskDateBusiness();
                IList<TaskDate> userTaskDates = taskDateBusiness.GetByUser(_user);
                // Rejects a posted Id for a date the session user does not own, or any Id when the
                // user has no dates. The message reaches the alert in the last catch.
                if (userTaskDates == null || !userTaskDates.Any(td => td.Id == taskDateId))
                {
                    throw new Exception("The selected date was not found");
                }
                TaskDate taskDate = new TaskDate
                {
                    Id = taskDateId
                };
                TaskBusiness taskBusiness = new TaskBusiness();
                IList<Task> taskList = taskBusiness.GetByTaskDate(taskDate);
                grid.AutoGenerateColumns = false;
                BoundColumn boundColumn = new BoundColumn();
                boundColumn.DataField = "Description";
                boundColumn.HeaderText = "Description";
                BoundColumn boundColumn2 = new BoundColumn();
                boundColumn2.DataField = "TotalTime";
                boundColumn2.HeaderText = "Total Time (minutes)";
                grid.Columns.Add(boundColumn);
                grid.Columns.Add(boundColumn2);
                grid.DataSource = taskList; 
                // The heading shows the user's name and the selected date text, and the grid HTML
                // follows in the same writer.
                tw.WriteLine("<b><u><font size='5'>" + _user.Name + " Time Report: " + m_ddlDates.SelectedItem.ToString() + "</font></u></b>");
                tw.WriteLine("<br>&nbsp;");
                this.Controls.Add(grid);
                grid.HeaderStyle.Font.Bold = true;
                grid.DataBind();
                grid.RenderControl(tw);
                // The Excel content type makes the browser hand the HTML to a spreadsheet program
                // instead of showing it as a page.
                Response.ContentType = "application/vnd.ms-excel";                              
                this.EnableViewState = false;
                Response.Write(s.ToString());
                // Response.End stops the request here, so no page markup is written after the
                // sheet.
                Response.End();
            }
            catch (System.Threading.ThreadAbortException)
            {
                // Response.End ends the request by this exception; Mono does not always raise it
                // again at the end of the catch below, which would render the page after the sheet.
                throw;
            }
            catch(Exception ex)
            {
                WebComponents.MessageBox.Show(this.Page, WebComponents.MessageBoxType.Error, ex.Message);
            }
            
        }
    }
}
