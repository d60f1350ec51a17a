#pragma warning disable 1591

namespace eltavio
{
    /// <summary>
    /// Holds a boxed cmdID and a boxed isConnect value given to the constructor. Get/set properties
    /// expose both, and the static properties array names them in order.
    /// </summary>
    public class ToggleProfileConnectCmd
    {
        private System.ValueType _cmdID;
        /// <summary>
        /// isConnect is kept as a boxed value; reading it as a bool requires it to have been boxed
        /// from a bool.
        /// </summary>
        private System.ValueType _isConnect;

        public static string[] properties;

        public ToggleProfileConnectCmd(System.ValueType __cmdID, System.ValueType __isConnect)
        {
            _cmdID = __cmdID;
            _isConnect = __isConnect;
        }

        public System.ValueType cmdID
        {
            get { return _cmdID; }
            set { _cmdID = value; }
        }

        public System.ValueType isConnect
        {
            get { return _isConnect; }
            set { _isConnect = value; }
        }

        static ToggleProfileConnectCmd()
        {
            properties = new string[] { "cmdID", "isConnect" };
        }
    }
}
