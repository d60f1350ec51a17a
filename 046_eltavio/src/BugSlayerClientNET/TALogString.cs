using System;
using System.Collections;
using System.Globalization;
using System.Collections.Generic;

namespace BugSlayerClientNET
{
  public partial class TALogObject
  {
    /// <summary>
    /// One field of a TA log line, in the form the log reader parses: strings in quotes, bools as 1/0,
    /// enums as their numbers, numbers in the invariant culture, objects with a properties list as
    /// {a;b;c}, and arrays as [x y z].
    /// </summary>
    static public string ToTALogString(object _value)
    {
      if (_value == null)
        return "";
      if (_value is string)
        return "\"" + (string)_value + "\"";
      if (_value is bool)
        return (bool)_value ? "1" : "0";
      if (_value is Enum)
        return Convert.ToInt64(_value, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
      if (_value is IFormattable)
        return ((IFormattable)_value).ToString(null, CultureInfo.InvariantCulture);
      if (_value is ITALogObject || _value.GetType().GetField("properties") != null)
        return "{" + ToTALog(_value) + "}";
      if (_value is IEnumerable)
      {
        List<string> items = new List<string>();
        foreach (object item in (IEnumerable)_value)
          items.Add(ToTALogString(item));
        return items.Count == 0 ? "" : "[" + string.Join(" ", items) + "]";
      }
      return _value.ToString();
    }
  }
}
