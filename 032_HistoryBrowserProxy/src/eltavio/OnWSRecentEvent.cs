/*
 * Event data holding a trader object id, an event id, the chosen menu item and a file name, all
 * listed in properties.
 */
namespace eltavio
{
    public class OnWSRecentEvent : IEvent, IUIEvent, IContainerMenuEvent, IContainerFile
    {
        public int traderObjectID { get; set; }
        public int eventID { get; set; }

        public string menuItem { get; set; }

        public string fileName { get; set; }
        public static string[] properties = new string[]
        {
            nameof(traderObjectID),
            nameof(eventID),nameof(menuItem),nameof(fileName)
        };

    }
}
