using System;

namespace eltavio
{
  [Serializable]
  public class InputInfo
  {
    /// <summary>
    /// Four names, in the order of the constructor's parameters.
    /// </summary>
    public static string[] properties = {
     "input_name",
     "input_value",
     "strategyInfoID",
     "techInfoID"
     };

    /// <summary>
    /// Name and value are both strings, so a numeric input is held as its text, for example "10",
    /// not as a number.
    /// </summary>
    public InputInfo(String __input_name, String __input_value, ValueType __strategyInfoID, ValueType __techInfoID)
    {
      _input_name = __input_name;
      _input_value = __input_value;
      _strategyInfoID = __strategyInfoID;
      _techInfoID = __techInfoID;
    }
    private String _input_name;
    public String input_name
    {
      get { return _input_name; }
      set { _input_name = value; }
    }

    private String _input_value;
    public String input_value
    {
      get { return _input_value; }
      set { _input_value = value; }
    }

    /// <summary>
    /// Matching an InputInfo to a SignalInfo by this id needs Equals, not ==: two boxed 3s are
    /// different references, so == gives false while Equals gives true.
    /// </summary>
    private ValueType _strategyInfoID;
    public ValueType strategyInfoID
    {
      get { return _strategyInfoID; }
      set { _strategyInfoID = value; }
    }

    private ValueType _techInfoID;
    public ValueType techInfoID
    {
      get { return _techInfoID; }
      set { _techInfoID = value; }
    }
  }

    [Serializable]
    public class SignalInfo
    {
        /// <summary>
        /// Eight names, matching the constructor's eight parameters in order.
        /// </summary>
        public static string[] properties = {
       "strategyInfoID",
       "techInfoID",
       "isOn",
       "signal_name",
       "IOGEnabled",
       "IOGTypeEntry",
       "IOGTypeEntryTimes",
       "IOGTypeExit"
      };

        public SignalInfo(ValueType __strategyInfoID,
    ValueType __techInfoID,
    ValueType __isOn,
    string __signal_name,
    ValueType __IOGEnabled,
    CSGeneratorEnums.EIOGType __IOGTypeEntry,
    ValueType __IOGTypeEntryTimes,
    CSGeneratorEnums.EIOGType __IOGTypeExit)
        {
            _strategyInfoID = __strategyInfoID;
            _techInfoID = __techInfoID;
            _isOn = __isOn;
            _signal_name = __signal_name;
            _IOGEnabled = __IOGEnabled;
            _IOGTypeEntry = __IOGTypeEntry;
            _IOGTypeEntryTimes = __IOGTypeEntryTimes;
            _IOGTypeExit = __IOGTypeExit;
        }

        private ValueType _strategyInfoID;
        public ValueType strategyInfoID
        {
            get { return _strategyInfoID; }
            set { _strategyInfoID = value; }
        }

        private ValueType _techInfoID;
        public ValueType techInfoID
        {
            get { return _techInfoID; }
            set { _techInfoID = value; }
        }

        /// <summary>
        /// isOn is boxed rather than bool, so a caller may store 1 or true, and reading it back
        /// needs a cast to the exact type that was stored.
        /// </summary>
        private ValueType _isOn;
        public ValueType isOn
        {
            get { return _isOn; }
            set { _isOn = value; }
        }

        private String _signal_name;
        public String signal_name
        {
            get { return _signal_name; }
            set { _signal_name = value; }
        }

        private ValueType _IOGEnabled;
        public ValueType IOGEnabled
        {
            get { return _IOGEnabled; }
            set { _IOGEnabled = value; }
        }

        /// <summary>
        /// The entry and exit IOG types are plain enum fields rather than boxed values, so unlike
        /// the ValueType members they can never be null.
        /// </summary>
        private CSGeneratorEnums.EIOGType _IOGTypeEntry;
        public CSGeneratorEnums.EIOGType IOGTypeEntry
        {
            get { return _IOGTypeEntry; }
            set { _IOGTypeEntry = value; }
        }

        /// <summary>
        /// A boxed count with no range check; 0 or a negative number is kept as given.
        /// </summary>
        private ValueType _IOGTypeEntryTimes;
        public ValueType IOGTypeEntryTimes
        {
            get { return _IOGTypeEntryTimes; }
            set { _IOGTypeEntryTimes = value; }
        }

        private CSGeneratorEnums.EIOGType _IOGTypeExit;
        public CSGeneratorEnums.EIOGType IOGTypeExit
        {
            get { return _IOGTypeExit; }
            set { _IOGTypeExit = value; }
        }
    }
}
