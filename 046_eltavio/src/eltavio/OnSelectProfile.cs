/*
 * Carries a boxed cmdID and a profileName string from the constructor, exposes both through
 * get/set properties, and lists their names in order in the static properties array.
 */
#pragma warning disable 1591

namespace eltavio
{
    public class OnSelectProfile
    {
        private System.ValueType _cmdID;
        /// <summary>
        /// The profile name is stored as passed, with no null or empty check.
        /// </summary>
        private string _profileName;

        public static string[] properties;

        public OnSelectProfile(System.ValueType __cmdID, string __profileName)
        {
            _cmdID = __cmdID;
            _profileName = __profileName;
        }

        public System.ValueType cmdID
        {
            get { return _cmdID; }
            set { _cmdID = value; }
        }

        public string profileName
        {
            get { return _profileName; }
            set { _profileName = value; }
        }

        static OnSelectProfile()
        {
            properties = new string[] { "cmdID", "profileName" };
        }
    }
}
