/*
 * Keeps a boxed eventID, a boxed playCmdID and a soundPath string, assigned together by the
 * constructor. Get/set properties read or replace each one, and the static properties array lists
 * the three names in constructor order.
 */
#pragma warning disable 1591

namespace eltavio
{
    public class SkipPlaySoundEvent
    {
        private System.ValueType _eventID;
        private System.ValueType _playCmdID;
        /// <summary>
        /// The path is stored unchanged, and null or empty values pass through.
        /// </summary>
        private string _soundPath;

        public static string[] properties;

        public SkipPlaySoundEvent(System.ValueType __eventID, System.ValueType __playCmdID, string __soundPath)
        {
            _eventID = __eventID;
            _playCmdID = __playCmdID;
            _soundPath = __soundPath;
        }

        public System.ValueType eventID
        {
            get { return _eventID; }
            set { _eventID = value; }
        }

        public System.ValueType playCmdID
        {
            get { return _playCmdID; }
            set { _playCmdID = value; }
        }

        public string soundPath
        {
            get { return _soundPath; }
            set { _soundPath = value; }
        }

        static SkipPlaySoundEvent()
        {
            properties = new string[] { "eventID", "playCmdID", "soundPath" };
        }
    }
}
