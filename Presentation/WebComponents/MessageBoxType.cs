/*
 * Kinds of message for MessageBox.Show; Login uses Error and Warning.
 */
using System.Web;
using System.Resources;
using System.Web.UI;

namespace Presentation.WebComponents
{
    enum MessageBoxType
    {
        Success,
        Error,
        Warning,
        Info,
        Prompt,
        Confirm
    }
}
