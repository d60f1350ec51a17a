/*
 * Wraps a single eventID behind a get/set property, and properties holds just its name.
 */
#pragma warning disable 1591

namespace eltavio
{
    public class ErrorSwitchATOffNoMC
    {
        /// <summary>
        /// As a System.ValueType, this field can hold any boxed struct or null.
        /// </summary>
        private System.ValueType _eventID;

        public static string[] properties;

        public ErrorSwitchATOffNoMC(System.ValueType __eventID)
        {
            _eventID = __eventID;
        }

        public System.ValueType eventID
        {
            get { return _eventID; }
            set { _eventID = value; }
        }

        static ErrorSwitchATOffNoMC()
        {
            properties = new string[] { "eventID" };
        }
    }
}
