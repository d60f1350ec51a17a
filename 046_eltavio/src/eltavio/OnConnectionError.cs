/*
 * Holds an eventID, a profileID and an hresult, all typed System.ValueType and assigned together
 * by the constructor. Each has a get/set property, and the static properties array names them in
 * the same order.
 */
#pragma warning disable 1591

namespace eltavio
{
    public class OnConnectionError
    {
        private System.ValueType _eventID;
        private System.ValueType _profileID;
        /// <summary>
        /// Because hresult is stored boxed, reading it needs an unbox to the exact boxed type: a
        /// boxed int unboxes with (int), while a boxed long cast straight to int throws
        /// InvalidCastException.
        /// </summary>
        private System.ValueType _hresult;

        public static string[] properties;

        public OnConnectionError(System.ValueType __eventID, System.ValueType __profileID, System.ValueType __hresult)
        {
            _eventID = __eventID;
            _profileID = __profileID;
            _hresult = __hresult;
        }

        public System.ValueType eventID
        {
            get { return _eventID; }
            set { _eventID = value; }
        }

        public System.ValueType profileID
        {
            get { return _profileID; }
            set { _profileID = value; }
        }

        public System.ValueType hresult
        {
            get { return _hresult; }
            set { _hresult = value; }
        }

        static OnConnectionError()
        {
            properties = new string[] { "eventID", "profileID", "hresult" };
        }
    }
}
