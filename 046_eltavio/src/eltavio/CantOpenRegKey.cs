/*
 * Carries an eventID, a regKey string and a result, which the constructor takes in that order and
 * plain get/set properties expose. The static properties array names the three members in the same
 * order.
 */
#pragma warning disable 1591

namespace eltavio
{
    public class CantOpenRegKey
    {
        private System.ValueType _eventID;
        private string _regKey;
        /// <summary>
        /// Like eventID, result is typed System.ValueType, so a boxed int such as 5, any other
        /// struct, or null all fit; a reader must unbox it to the exact type that was boxed.
        /// </summary>
        private System.ValueType _result;

        public static string[] properties;

        public CantOpenRegKey(System.ValueType __eventID, string __regKey, System.ValueType __result)
        {
            _eventID = __eventID;
            _regKey = __regKey;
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

        public System.ValueType result
        {
            get { return _result; }
            set { _result = value; }
        }

        static CantOpenRegKey()
        {
            properties = new string[] { "eventID", "regKey", "result" };
        }
    }
}
