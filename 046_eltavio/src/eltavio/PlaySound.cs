/*
 * Carries a boxed cmdID, a soundPath string and a boxed result, set together by the constructor.
 * Get/set properties expose each one, and the static properties array names the three in
 * constructor order.
 */
#pragma warning disable 1591

namespace eltavio
{
    public class PlaySound
    {
        private System.ValueType _cmdID;
        /// <summary>
        /// The path is stored as given; nothing here checks that it is non-empty or points to a
        /// file.
        /// </summary>
        private string _soundPath;
        private System.ValueType _result;

        public static string[] properties;

        public PlaySound(System.ValueType __cmdID, string __soundPath, System.ValueType __result)
        {
            _cmdID = __cmdID;
            _soundPath = __soundPath;
            _result = __result;
        }

        public System.ValueType cmdID
        {
            get { return _cmdID; }
            set { _cmdID = value; }
        }

        public string soundPath
        {
            get { return _soundPath; }
            set { _soundPath = value; }
        }

        public System.ValueType result
        {
            get { return _result; }
            set { _result = value; }
        }

        static PlaySound()
        {
            properties = new string[] { "cmdID", "soundPath", "result" };
        }
    }
}
