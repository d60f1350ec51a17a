/*
 * Keeps one boxed eventID behind a get/set property, and the static properties array holds its
 * single name.
 */
#pragma warning disable 1591

namespace eltavio
{
    public class OnUserCancelATMPSDialogEvent
    {
        /// <summary>
        /// As a System.ValueType, this accepts any boxed struct or null.
        /// </summary>
        private System.ValueType _eventID;

        public static string[] properties;

        public OnUserCancelATMPSDialogEvent(System.ValueType __eventID)
        {
            _eventID = __eventID;
        }

        public System.ValueType eventID
        {
            get { return _eventID; }
            set { _eventID = value; }
        }

        static OnUserCancelATMPSDialogEvent()
        {
            properties = new string[] { "eventID" };
        }
    }
}
