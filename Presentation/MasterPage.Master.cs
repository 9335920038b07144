/*
 * Shows alerts and opens popup windows by registering small JavaScript snippets through the
 * ScriptManager. Content pages reach the alert through MessageBox.Show. Both helpers pass their
 * text through javascriptEscape before placing it inside single-quoted script strings.
 */
namespace Presentation
{
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using Business.Concrete;
    using Presentation.WebComponents;

    public partial class MasterPage : System.Web.UI.MasterPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        internal void DisplayMessageBox(MessageBoxType type, string message)
        {
            DisplayMessageBox(type, message, null);
        }

        internal void DisplayMessageBox(MessageBoxType type, string message, string closeLink)
        {
            string scriptText;
            // With no close link the script is only an alert; otherwise the browser navigates to
            // closeLink after the alert is dismissed. The message type does not change the script.
            if (string.IsNullOrEmpty(closeLink))
            {
                scriptText = string.Format("alert('{0}');", javascriptEscape(message));
            }
            else
            {
                scriptText = string.Format("alert('{0}'); document.location = '{1}'", javascriptEscape(message), javascriptEscape(closeLink));
            }

            // RegisterClientScriptBlock ignores a second block with the same type and key, so only
            // the first "alert" registered in a request reaches the browser.
            ScriptManager.RegisterClientScriptBlock(this.Page, typeof(Page), "alert", scriptText, true);
        }

        internal void OpenPopupWindow(string url, string name, int width, int height, bool scrollbars)
        {
            string scroolbarsYesNo = scrollbars ? "yes" : "no";
            string scriptText = string.Format("window.open('{0}','{1}','width={2},height={3},menubar=yes,toolbar=yes,resizable=yes,scrollbars={4}')", javascriptEscape(url), javascriptEscape(name), width, height, scroolbarsYesNo);
            ScriptManager.RegisterClientScriptBlock(this.Page, typeof(Page), "popup", scriptText, true);
        }

        /// <summary>
        /// Escapes single quotes, drops carriage returns and turns line feeds into \n, so the text
        /// stays one single-quoted JavaScript literal: it's becomes it\'s.
        /// </summary>
        private string javascriptEscape(string text)
        {
            return text
                                       .Replace("'", "\\'")
                                       .Replace("\r", string.Empty)
                                       .Replace("\n", "\\n");
        }        
    }
}
