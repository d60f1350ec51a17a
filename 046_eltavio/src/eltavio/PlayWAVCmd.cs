/*
 * Holds a boxed cmdID, a wavSound string and a boxed priority from the constructor. Each has a
 * get/set property, and the static properties array lists the three names in constructor order.
 */
#pragma warning disable 1591

namespace eltavio
{
    public class PlayWAVCmd
    {
        private System.ValueType _cmdID;
        private string _wavSound;
        /// <summary>
        /// priority keeps whatever type was boxed, so a reader must unbox it to that exact type; no
        /// range is enforced.
        /// </summary>
        private System.ValueType _priority;

        public static string[] properties;

        public PlayWAVCmd(System.ValueType __cmdID, string __wavSound, System.ValueType __priority)
        {
            _cmdID = __cmdID;
            _wavSound = __wavSound;
            _priority = __priority;
        }

        public System.ValueType cmdID
        {
            get { return _cmdID; }
            set { _cmdID = value; }
        }

        public string wavSound
        {
            get { return _wavSound; }
            set { _wavSound = value; }
        }

        public System.ValueType priority
        {
            get { return _priority; }
            set { _priority = value; }
        }

        static PlayWAVCmd()
        {
            properties = new string[] { "cmdID", "wavSound", "priority" };
        }
    }
}
