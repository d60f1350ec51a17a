/*
 * Workspace command and event classes that carry a wspID and a name, each with a nameof-built
 * properties array. The create command also records the frame type and whether creation happened
 * at startup. The create and destroy commands implement IMCCommand; the created and destroyed
 * events implement IEvent.
 */
namespace eltavio
{
    /// <summary>
    /// The only class here with fields beyond the id and name: typeOfFrame, an enum, and
    /// isOnStartup, a bool. Both are named in properties.
    /// </summary>
    public class CWSPCreateCmd : IMCCommand, IWSPEvent, ITitle
    {
        public int cmdID { get; set; }
        public int wspID { get; set; }
        public string name { get; set; }

        public CSGeneratorEnums.eViewTypes typeOfFrame { get; set; }
        public bool isOnStartup { get; set; }

        public static string[] properties = new string[]
        {
            nameof(cmdID), nameof(wspID), nameof(name), nameof(typeOfFrame), nameof(isOnStartup)
        };
    }

    public class OnWSCreatedEvent : IEvent, IWSPEvent, ITitle
    {
        public int eventID { get; set; }
        public int wspID { get; set; }
        public string name { get; set; }

        public static string[] properties = new string[]
        {
            nameof(eventID), nameof(wspID), nameof(name)
        };
    }

    public class CWSPDestroyCmd : IMCCommand, IWSPEvent, ITitle
    {
        public int cmdID { get; set; }
        public int wspID { get; set; }
        public string name { get; set; }


        public static string[] properties = new string[]
        {
            nameof(cmdID), nameof(wspID), nameof(name)
        };

    }

    public class OnWSDestroyedEvent : IEvent, IWSPEvent, ITitle
    {
        public int eventID { get; set; }
        public int wspID { get; set; }
        public string name { get; set; }


        public static string[] properties = new string[]
        {
            nameof(eventID), nameof(wspID), nameof(name)
        };
    }

    /// <summary>
    /// Unlike the created and destroyed events, this class implements only IWSPEvent and ITitle,
    /// not IEvent, although it has the same three fields.
    /// </summary>
    public class OnWSRenamedEvent : IWSPEvent, ITitle
    {
        public int eventID { get; set; }
        public int wspID { get; set; }
        public string name { get; set; }


        public static string[] properties = new string[]
        {
            nameof(eventID), nameof(wspID), nameof(name)
        };
    }
}
