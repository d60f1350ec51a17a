/*
 * Maps currency enum values to display names, symbols and fixed indexes, and maps names and
 * symbols back to enum values. The symbol for the "none" currency is not a constant: it is read
 * from the current user's registry under the product path and cached in static fields, refreshed
 * at most about once per second. ToCode, ToCodeByName and None_curr_sign all go through that
 * cache, and ToCurrencyByCode inverts ToCode by scanning every enum value. Unmatched inputs throw
 * a plain Exception rather than returning a default.
 */
using System;

namespace NorvoTor {
  //! Хелпер преобразования валют в коды и т.п.
  public class EtagTSCURRENCYHelper {
    /// <summary>
    /// Returns the upper-case ISO-style name, which ToCurrencyByName matches against, so the text
    /// here is also the accepted input for parsing.
    /// </summary>
    public static string ToString(EtagTSCURRENCY type) {
      switch (type) {
        case EtagTSCURRENCY.TS_CURRENCY_NONE: return "None";
        case EtagTSCURRENCY.TS_CURRENCY_USD: return "USD";
        case EtagTSCURRENCY.TS_CURRENCY_EUR: return "EUR";
        case EtagTSCURRENCY.TS_CURRENCY_AUD: return "AUD";
        case EtagTSCURRENCY.TS_CURRENCY_GBP: return "GBP";
        case EtagTSCURRENCY.TS_CURRENCY_NZD: return "NZD";
        case EtagTSCURRENCY.TS_CURRENCY_CAD: return "CAD";
        case EtagTSCURRENCY.TS_CURRENCY_CHF: return "CHF";
        case EtagTSCURRENCY.TS_CURRENCY_HKD: return "HKD";
        case EtagTSCURRENCY.TS_CURRENCY_JPY: return "JPY";
        case EtagTSCURRENCY.TS_CURRENCY_NOK: return "NOK";
        case EtagTSCURRENCY.TS_CURRENCY_SEK: return "SEK";
        case EtagTSCURRENCY.TS_CURRENCY_SGD: return "SGD";
        case EtagTSCURRENCY.TS_CURRENCY_TRY: return "TRY";
        case EtagTSCURRENCY.TS_CURRENCY_ZAR: return "ZAR";
        case EtagTSCURRENCY.TS_CURRENCY_COUNT: return "COUNT";
        default: throw new Exception("EtagTSCURRENCY Uknown");
      }
    }

    /// <summary>
    /// Environment.TickCount of the last registry read; 0 means never read, which forces the first
    /// call of none_sign to read.
    /// </summary>
    private static int LastUpdate = 0;
    /// <summary>
    /// Cached "none" symbol; it stays at its initial value until a registry read finds a NoneSign
    /// value.
    /// </summary>
    private static string none_curr_sign = "";

    /// <summary>
    /// Each read goes through none_sign, so it may touch the registry.
    /// </summary>
    public static string None_curr_sign {
      get { return none_sign(); }
    }

    private static string none_default_sign = "";

    public static string None_default_sign {
      get { return none_default_sign; }
    }

    private static string none_Solnyshko = "¤";

    public static string None_Solnyshko {
      get { return none_Solnyshko; }
    }
    /// <summary>
    /// Re-reads the registry only when at least 1000 ms have passed since the last read. For
    /// example, two calls 300 ms apart return the same cached string. LastUpdate is stamped before
    /// the read, so a failing read is not retried until the next interval.
    /// </summary>
    public static string none_sign() {
      if(LastUpdate == 0 || Environment.TickCount - LastUpdate > 1000) {
        LastUpdate = Environment.TickCount;
        try {
          string path = ProductPathInfo.ProductPathInfo.RegisterPath + "\\CurrencyConverter";
          // Opens the key writable and creates it when it is missing.
          Microsoft.Win32.RegistryKey k = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(path, true) ??
                                                    Microsoft.Win32.Registry.CurrentUser.CreateSubKey(
                                                        path, Microsoft.Win32.RegistryKeyPermissionCheck.ReadWriteSubTree);
          // A missing value keeps the previous cache. A non-string value fails the cast and is
          // swallowed by the catch below.
          object value_key = k.GetValue("NoneSign");
          if(value_key != null) {
            none_curr_sign = (string)value_key;
          }
        } catch(Exception) { }
      }
      return none_curr_sign;
    }

    public static string ToCode(EtagTSCURRENCY type) {
      switch (type) {
        // Unlike the other cases, this one depends on the registry-backed cache, so its result can
        // change between calls.
        case EtagTSCURRENCY.TS_CURRENCY_NONE: return none_sign();
        case EtagTSCURRENCY.TS_CURRENCY_USD: return "$";
        case EtagTSCURRENCY.TS_CURRENCY_EUR: return "€";
        case EtagTSCURRENCY.TS_CURRENCY_AUD: return "$";
        case EtagTSCURRENCY.TS_CURRENCY_GBP: return "£";
        case EtagTSCURRENCY.TS_CURRENCY_NZD: return "$";
        case EtagTSCURRENCY.TS_CURRENCY_CAD: return "C$";
        case EtagTSCURRENCY.TS_CURRENCY_CHF: return "Fr.";
        case EtagTSCURRENCY.TS_CURRENCY_HKD: return "HK$";
        case EtagTSCURRENCY.TS_CURRENCY_JPY: return "¥";
        case EtagTSCURRENCY.TS_CURRENCY_NOK: return "kr";
        case EtagTSCURRENCY.TS_CURRENCY_SEK: return "kr";
        case EtagTSCURRENCY.TS_CURRENCY_SGD: return "S$";
        case EtagTSCURRENCY.TS_CURRENCY_TRY: return "TRY";
        case EtagTSCURRENCY.TS_CURRENCY_ZAR: return "R";
        case EtagTSCURRENCY.TS_CURRENCY_COUNT: return "COUNT";
        default: throw new Exception("EtagTSCURRENCY Uknown");
      }
    }


    /// <summary>
    /// Accepts more aliases than the enum has members (YEN, STG, SWF, RUB and others), compared
    /// upper-cased, so "eur" gives "€". A name with no case throws.
    /// </summary>
    public static string ToCodeByName(string name, string noneSign = null) {
      switch (name.ToUpperInvariant()) {
        case "": return none_sign();
        // With no noneSign given, "NONE" breaks out of the switch and falls through to the
        // registry-backed sign below.
        case "NONE": if(noneSign != null) return noneSign; break;
        case "USD": return "$";
        case "EUR": return "€";
        case "JPY": return "¥";
        case "YEN": return "¥";
        case "GBP": return "£";
        case "STG": return "£";
        case "CHF": return "Fr.";
        case "SWF": return "Fr.";
        case "SFR": return "Fr.";
        case "AUD": return "$";
        case "CAD": return "C$";
        case "SEK": return "kr";
        case "HKD": return "HK$";
        case "NOK": return "kr";
        case "NZD": return "$";
        case "MXN": return "Mex$";
        case "SGD": return "S$";
        case "KRW": return "₩";       
        case "ZAR": return "R";
        case "DKK": return "kr";
        case "RUB": return "р.";
        case "RUR": return "р.";
        case "TRY": return "TRY";
        case "COUNT": return "COUNT";
        default: throw new Exception("EtagTSCURRENCY Uknown");
      }
      return none_sign();
    }

    /// <summary>
    /// Null, empty or whitespace input gives NONE without throwing. Otherwise the input is compared
    /// case-insensitively with ToString of each value, so "usd" gives USD, and "count" gives COUNT.
    /// </summary>
    public static EtagTSCURRENCY ToCurrencyByName(string name) {
      EtagTSCURRENCY retVal = EtagTSCURRENCY.TS_CURRENCY_NONE;
      bool valFound = false;
      if (string.IsNullOrWhiteSpace(name)) {
        return EtagTSCURRENCY.TS_CURRENCY_NONE;
      }
      var values = Enum.GetValues(typeof (EtagTSCURRENCY));
      foreach (EtagTSCURRENCY val in values) {
        if (EtagTSCURRENCYHelper.ToString(val).Equals(name, StringComparison.InvariantCultureIgnoreCase)) {
          retVal = val;
          valFound = true;
          break;
        }
      }
      if (!valFound) {
        throw new Exception("EtagTSCURRENCY Uknown");
      }
      return retVal;
    }
    /// <summary>
    /// Several currencies share a symbol ("$" for USD, AUD and NZD; "kr" for NOK and SEK), so the
    /// first match in Enum.GetValues order wins; those values come in ascending numeric order.
    /// Comparison is exact and case-sensitive. NONE matches whatever symbol none_sign currently
    /// holds.
    /// </summary>
    public static EtagTSCURRENCY ToCurrencyByCode(string code) {
      EtagTSCURRENCY retVal = EtagTSCURRENCY.TS_CURRENCY_NONE;
      bool valFound = false;
      var values = Enum.GetValues(typeof(EtagTSCURRENCY));
      foreach (EtagTSCURRENCY val in values) {
        if (EtagTSCURRENCYHelper.ToCode(val) == code) {
          retVal = val;
          valFound = true;
          break;
        }
      }
      if (!valFound) {
        throw new Exception("EtagTSCURRENCY Uknown");
      }
      return retVal;
      }

    /// <summary>
    /// Returns the largest underlying value. The scan starts from 0, so the result is never
    /// negative.
    /// </summary>
    public static int Max() {
      int imax = 0;
      foreach(EtagTSCURRENCY t in Enum.GetValues(typeof(EtagTSCURRENCY))) {
        if(imax < (int)t) {
          imax = (int)t;
        }
      }
      return imax;
    }
    /// <summary>
    /// Index positions are fixed here, from 0 for NONE to 15 for COUNT, and do not follow the
    /// enum's numeric values.
    /// </summary>
    public static int ToIndex(EtagTSCURRENCY type) {
      switch (type) {
        case EtagTSCURRENCY.TS_CURRENCY_NONE: return 0;
        case EtagTSCURRENCY.TS_CURRENCY_USD: return 1;
        case EtagTSCURRENCY.TS_CURRENCY_EUR: return 2;
        case EtagTSCURRENCY.TS_CURRENCY_AUD: return 3;
        case EtagTSCURRENCY.TS_CURRENCY_GBP: return 4;
        case EtagTSCURRENCY.TS_CURRENCY_NZD: return 5;
        case EtagTSCURRENCY.TS_CURRENCY_CAD: return 6;
        case EtagTSCURRENCY.TS_CURRENCY_CHF: return 7;
        case EtagTSCURRENCY.TS_CURRENCY_HKD: return 8;
        case EtagTSCURRENCY.TS_CURRENCY_JPY: return 9;
        case EtagTSCURRENCY.TS_CURRENCY_NOK: return 10;
        case EtagTSCURRENCY.TS_CURRENCY_SEK: return 11;
        case EtagTSCURRENCY.TS_CURRENCY_SGD: return 12;
        case EtagTSCURRENCY.TS_CURRENCY_TRY: return 13;
        case EtagTSCURRENCY.TS_CURRENCY_ZAR: return 14;
        case EtagTSCURRENCY.TS_CURRENCY_COUNT: return 15;
        default: throw new Exception("EtagTSCURRENCY Uknown");
      }
    }
  }
}
