/*
 * Shows the signed-in user's name on first load, reading the User that Login stores in session
 * under Constants.UserSession, and sends visitors without that session entry to Login.aspx. Each
 * of the three image buttons redirects to another page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Presentation.WebComponents;
using Model.Models;
using Presentation.Util;

namespace Presentation
{
    public partial class Dashboard : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Postbacks skip the session check entirely.
            if (!this.Page.IsPostBack)
            {
                // A missing session key gives null, and the cast keeps it null.
                var user = (User)Session[Constants.UserSession];
                if (user != null)
                {
                   m_lblUserName.Text = user.Name;
                }
                else
                {
                    Response.Redirect("Login.aspx");
                }
            }
        }

        protected void m_imgScheduledTask_Click(object sender, ImageClickEventArgs e)
        {
            Response.Redirect("ScheduleTask.aspx");
        }

        protected void m_imgStartTask_Click(object sender, ImageClickEventArgs e)
        {
            Response.Redirect("TaskWork.aspx");
        }

        protected void m_imgUpdate_Click(object sender, ImageClickEventArgs e)
        {
            Response.Redirect("Settings.aspx");
        }
    }
}
