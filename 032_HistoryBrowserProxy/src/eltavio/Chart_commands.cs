/*
 * Plain data classes for chart create and destroy commands and a chart-created event, each
 * carrying a chart id and name. Each static properties array lists the property names through
 * nameof, so a rename updates the list.
 */
namespace eltavio
{
    public class CChartCreateCmd : IMCCommand, ITitle, IChartEvent
    {
        public int cmdID { get; set; }
        public int chartID { get; set; }
        public string name { get; set; }

        /// <summary>
        /// The array is a public static field shared by every instance, and its order follows the
        /// declarations.
        /// </summary>
        public static string[] properties = new string[]
        {
            nameof(cmdID), nameof(chartID), nameof(name)
        };

    }

    public class OnChartCreatedEvent : IEvent, ITitle, IChartEvent
    {
        public int eventID { get; set; }
        public int wspID { get; set; }
        public int chartID { get; set; }
        public string name { get; set; }

        public static string[] properties = new string[]
        {
            nameof(eventID), nameof(wspID), nameof(chartID), nameof(name)
        };

    }

    public class CChartDestroyCmd : IMCCommand, ITitle, IChartEvent
    {
        public int cmdID { get; set; }
        public int chartID { get; set; }
        public string name { get; set; }

        public static string[] properties = new string[]
        {
            nameof(cmdID), nameof(chartID), nameof(name)
        };

    }
}
