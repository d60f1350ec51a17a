/*
 * Holds a boxed eventID, an oldSoundPath string, and boxed oldCmdID and newCmdID values, all set
 * by the constructor. Get/set properties expose each one. The static properties array lists the
 * four names in constructor order.
 */
#pragma warning disable 1591

namespace eltavio
{
    public class ReplaceSoundCmd
    {
        private System.ValueType _eventID;
        private string _oldSoundPath;
        /// <summary>
        /// oldCmdID and newCmdID are separate boxed values, so nothing stops them being equal or
        /// null.
        /// </summary>
        private System.ValueType _oldCmdID;
        private System.ValueType _newCmdID;

        public static string[] properties;

        /// <summary>
        /// The string parameter sits between the IDs, and the two trailing IDs share a type, so
        /// passing them in swapped order compiles unnoticed.
        /// </summary>
        public ReplaceSoundCmd(System.ValueType __eventID, string __oldSoundPath, System.ValueType __oldCmdID, System.ValueType __newCmdID)
        {
            _eventID = __eventID;
            _oldSoundPath = __oldSoundPath;
            _oldCmdID = __oldCmdID;
            _newCmdID = __newCmdID;
        }

        public System.ValueType eventID
        {
            get { return _eventID; }
            set { _eventID = value; }
        }

        public string oldSoundPath
        {
            get { return _oldSoundPath; }
            set { _oldSoundPath = value; }
        }

        public System.ValueType oldCmdID
        {
            get { return _oldCmdID; }
            set { _oldCmdID = value; }
        }

        public System.ValueType newCmdID
        {
            get { return _newCmdID; }
            set { _newCmdID = value; }
        }

        static ReplaceSoundCmd()
        {
            properties = new string[] { "eventID", "oldSoundPath", "oldCmdID", "newCmdID" };
        }
    }
}
