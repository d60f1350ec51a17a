namespace eltavio
{
    using System;
    using System.Windows.Forms;

    public class AddNewProfile
    {
        public static string[] properties;
        /// <summary>
        /// Boxed as ValueType, so reading cmdID gives an object that must be cast back to the
        /// stored numeric type. A cast to a different type, such as long for a stored int, throws
        /// InvalidCastException.
        /// </summary>
        private ValueType _cmdID;
        private string _profileName;
        private string _pluginName;
        public AddNewProfile(ValueType __cmdID, string __profileName, string __pluginName)
            : base()
        {
            _cmdID = __cmdID;
            _profileName = __profileName;
            _pluginName = __pluginName;
        }
        
        public ValueType cmdID
        {
            get
            {
                return _cmdID;
            }
            set
            {
                _cmdID = value;
            }
        }
        
        public string profileName
        {
            get
            {
                return _profileName;
            }
            set
            {
                _profileName = value;
            }
        }
        
        public string pluginName
        {
            get
            {
                return _pluginName;
            }
            set
            {
                _pluginName = value;
            }
        }
        static AddNewProfile()
        {
            properties = new string[3] {"cmdID", "profileName", "pluginName"};
        }
    }
}
