/*
 * Pairs a boxed eventID with a menuItem string, both taken by the constructor and exposed through
 * get/set properties. The static properties array lists the two names in constructor order.
 */
#pragma warning disable 1591

namespace eltavio
{
    public class OnATOPTCommandMenuEvent
    {
        private System.ValueType _eventID;
        /// <summary>
        /// The menu item text is stored as given, so null or an empty string passes through.
        /// </summary>
        private string _menuItem;

        public static string[] properties;

        public OnATOPTCommandMenuEvent(System.ValueType __eventID, string __menuItem)
        {
            _eventID = __eventID;
            _menuItem = __menuItem;
        }

        public System.ValueType eventID
        {
            get { return _eventID; }
            set { _eventID = value; }
        }

        public string menuItem
        {
            get { return _menuItem; }
            set { _menuItem = value; }
        }

        static OnATOPTCommandMenuEvent()
        {
            properties = new string[] { "eventID", "menuItem" };
        }
    }
}
