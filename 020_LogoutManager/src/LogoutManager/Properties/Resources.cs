/*
 * Holds the logout manager's fixed English texts, its window title and two confirmation questions,
 * as read-only properties that return constant strings.
 */
namespace LogoutManager.Properties
{
    /// <summary>The texts the logout manager shows.</summary>
    internal static class Resources
    {
        internal static string LogoutManager => "Logout Manager";

        internal static string QuestionExit =>
            "The applications are still being closed. Exit the Logout Manager anyway?";

        internal static string QuestionForcingTermination =>
            "Terminate all the applications now? Unsaved data will be lost.";
    }
}
