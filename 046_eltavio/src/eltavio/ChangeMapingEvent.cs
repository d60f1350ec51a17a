using System;

namespace eltavio
{
    [Serializable]
    public class ChangeMapingEvent
    {
        /// <summary>
        /// Keeps the three names in the order the constructor takes its arguments.
        /// </summary>
        public static string[] properties = { "eventID", "profileID", "mappingLogID" };

        public ChangeMapingEvent(ValueType __eventID, ValueType __profileID, ValueType __mappingLogID)
        {
            _eventID = __eventID;
            _profileID = __profileID;
            _mappingLogID = __mappingLogID;
        }

        private ValueType _eventID;
        public ValueType eventID
        {
            get { return _eventID; }
            set { _eventID = value; }
        }

        /// <summary>
        /// a.profileID == b.profileID is false for two separately boxed 7s, because == on ValueType
        /// compares references; a.profileID.Equals(b.profileID) is true.
        /// </summary>
        private ValueType _profileID;
        public ValueType profileID
        {
            get { return _profileID; }
            set { _profileID = value; }
        }

        private ValueType _mappingLogID;
        public ValueType mappingLogID
        {
            get { return _mappingLogID; }
            set { _mappingLogID = value; }
        }
    }
}
