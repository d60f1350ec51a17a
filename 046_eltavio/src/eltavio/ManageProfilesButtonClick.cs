/*
 * Couples a boxed cmdID with a ButtonID of the ManageProfilesButtonID enum from CSGeneratorEnums.
 * The constructor sets both, and get/set properties expose them. The static properties array names
 * them in order.
 */
#pragma warning disable 1591
using CSGeneratorEnums;

namespace eltavio
{
    public class ManageProfilesButtonClick
    {
        private System.ValueType _cmdID;
        /// <summary>
        /// Unlike the boxed cmdID, this enum field can never be null, but it keeps any value
        /// passed, including a cast integer outside the enum's declared members.
        /// </summary>
        private ManageProfilesButtonID _ButtonID;

        public static string[] properties;

        public ManageProfilesButtonClick(System.ValueType __cmdID, ManageProfilesButtonID __ButtonID)
        {
            _cmdID = __cmdID;
            _ButtonID = __ButtonID;
        }

        public System.ValueType cmdID
        {
            get { return _cmdID; }
            set { _cmdID = value; }
        }

        public ManageProfilesButtonID ButtonID
        {
            get { return _ButtonID; }
            set { _ButtonID = value; }
        }

        static ManageProfilesButtonClick()
        {
            properties = new string[] { "cmdID", "ButtonID" };
        }
    }
}
