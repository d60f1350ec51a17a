/*
 * Stores four values: an eventID, the regKey and regVal strings, and a result. The constructor
 * assigns all of them positionally, and each has its own get/set property. The static properties
 * array lists their names in constructor order.
 */
#pragma warning disable 1591

namespace eltavio
{
    public class CantReadRegValue
    {
        private System.ValueType _eventID;
        private string _regKey;
        /// <summary>
        /// regKey and regVal are kept exactly as passed; null or empty strings are not rejected.
        /// </summary>
        private string _regVal;
        private System.ValueType _result;

        public static string[] properties;

        public CantReadRegValue(System.ValueType __eventID, string __regKey, string __regVal, System.ValueType __result)
        {
            _eventID = __eventID;
            _regKey = __regKey;
            _regVal = __regVal;
            _result = __result;
        }

        public System.ValueType eventID
        {
            get { return _eventID; }
            set { _eventID = value; }
        }

        public string regKey
        {
            get { return _regKey; }
            set { _regKey = value; }
        }

        public string regVal
        {
            get { return _regVal; }
            set { _regVal = value; }
        }

        public System.ValueType result
        {
            get { return _result; }
            set { _result = value; }
        }

        /// <summary>
        /// A static constructor runs once per type, before the first instance is created or any
        /// static member is read, so properties is already filled when code first reaches it.
        /// </summary>
        static CantReadRegValue()
        {
            properties = new string[] { "eventID", "regKey", "regVal", "result" };
        }
    }
}
