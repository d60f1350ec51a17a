// Stand-in for the platform's Message Center client (MessageCenterNet), which no part holds. The
// Message Center is a window of the platform's host, which is not here: each message goes to the
// trace instead (and so to the program's log listeners), with its type, header, body and the
// command that a click on it would run.
using System.Diagnostics;
using MessageCenterNet.Enum;

namespace MessageCenterNet.Enum
{
    public enum MessageType
    {
        Warning,
        Error
    }
}

namespace MessageCenterNet.Model
{
    public static class MessageCenterClient
    {
        public static void SendMessage(MessageType type, string header, string body, string command, string commandArgs, bool isNew)
        {
            string text = string.Format("Message Center [{0}] {1}: {2} ({3} {4})", type, header, body, command, commandArgs);
            if (type == MessageType.Error)
                Trace.TraceError(text);
            else
                Trace.TraceWarning(text);
        }
    }
}
