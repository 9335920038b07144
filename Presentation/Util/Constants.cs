/*
 * Session key names shared across pages; Dashboard and Login use UserSession.
 */
namespace Presentation.Util
{
    public class Constants
    {
        public const string UserSession = "UserSession";
        public const string TaskListSession = "TaskListSession";
        public const string TaskCounter = "TaskCounter";
    }
}
