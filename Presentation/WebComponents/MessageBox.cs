/*
 * Hands a message from any content page to Presentation.MasterPage.DisplayMessageBox, so the
 * page's master must be that type or the call throws.
 */
namespace Presentation.WebComponents
{
    using System.Web.UI;
    using System.Web;
    using System.Web.UI.WebControls;

    internal class MessageBox
    {
        public static void Show(Page page, MessageBoxType type, string message)
        {
            Show(page, type, message, null);
        }

        public static void Show(Page page, MessageBoxType type, string message, string closeLink)
        {
            ((Presentation.MasterPage)page.Master).DisplayMessageBox(type, message, closeLink);
        }
    }
}
