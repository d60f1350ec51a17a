/*
 * Converts a currency enum to a text name, a display sign and a fixed array index, and parses
 * names and signs back into the enum. The sign shown for the "none" currency can be configured: it
 * is read from a per-user registry value under the product's registry path, kept in static fields,
 * and read again at most about once per second. ToCurrencyByName and ToCurrencyByCode reverse
 * ToString and ToCode by scanning the enum values and taking the first whose text matches, so each
 * pair must stay consistent. ToCodeByName accepts more external names and aliases than the enum
 * has, and returns signs without using the enum. Unrecognised input makes the converters throw a
 * plain Exception, except for blank names in ToCurrencyByName.
 */
using ProductPathInfo;
using System;
using System.Linq;

namespace NorvoTor
{
    /// <summary>
    /// HelperClass for converting eTagTSCurrency enum to string and backwards
    /// </summary>
    public class EtagTSCURRENCYHelper
    {
        /// <summary>
        /// used instead of None_Solnyshko to make updated currency sign for displaing to user.
        /// View it as info for user rather than thechnical work
        /// </summary>
        public static string None_curr_sign
        {
            // Delegates to none_sign(), so this getter may read the registry and follows the same
            // one-second caching.
            get { 
                return none_sign();               
            }
        }
        /// <summary>
        /// Default sign used when registery is empty
        /// </summary>
        public static string None_default_sign
        {
            get
            {
                // Returns the field initialised to an empty string below; none_sign() likewise
                // returns an empty string until a registry value has been read.
                return none_default_sign; 
            }
        }
        /// <summary>
        /// Sign used internally. 
        /// Sign, used for all logic work except displaying to user
        /// </summary>
        public static string None_Solnyshko
        {
            get
            {
                // Fixed sign for internal logic; unlike None_curr_sign it does not depend on the
                // registry.
                return none_Solnyshko;
            }
        }
        /// <summary>
        /// Environment.TickCount of the last registry read; 0 means no read has happened yet and
        /// forces one.
        /// </summary>
        static int LastUpdate = 0;
        /// <summary>
        /// Cached display sign for the "none" currency; it keeps its last value when the registry
        /// value is missing or the read fails.
        /// </summary>
        static string none_curr_sign = "";
        static string none_default_sign = "";
        static string none_Solnyshko = "¤";
        /// <summary>
        /// Used for user-friend displaying. 
        /// </summary>
        /// <returns></returns>
        public static string none_sign()
        {
            try
            {
                // The registry is read on the first call or once more than 1000 ms have passed
                // since the last read. For example, calls at ticks 5000 and 5600 read only once,
                // and a call at 6100 reads again.
                if (LastUpdate == 0 || Environment.TickCount-LastUpdate > 1000)  // 1 second passed
                {
                    // The timestamp is taken before the read, so a failing read still waits a full
                    // second before it is tried again.
                    LastUpdate = Environment.TickCount;
                    // Subkey path is the product's registry root plus "\CurrencyConverter" under
                    // the current user hive.
                    string path = ProductPathInfo.ProductPathInfo.RegisterPath + "\\CurrencyConverter";
                    // Opens the subkey with write access, or creates it if it does not exist, so a
                    // first run leaves an empty key behind.
                    Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser
                       .OpenSubKey(path, true) ??
                        Microsoft.Win32.Registry.CurrentUser
                       .CreateSubKey(path, Microsoft.Win32.RegistryKeyPermissionCheck.ReadWriteSubTree);

                    Object obj = key.GetValue("NoneSign");
                    // A missing "NoneSign" value leaves the earlier cached sign in place instead
                    // of clearing it.
                    if (obj != null)
                    {
                        none_curr_sign = (string)obj;
                    }
                }
            }
            catch (System.Exception)
            {

            }
            // Any exception during the read is swallowed above, so callers always get the cached
            // sign, which starts as an empty string.
            return none_curr_sign;
        }
        /// <summary>
        /// Converts context environment signs to internal ones.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static string ToString(EtagTSCURRENCY type)
        {
            // Names returned here are what ToCurrencyByName matches against, so changing one
            // changes which input strings parse.
            switch (type)
            {
                case EtagTSCURRENCY.TS_CURRENCY_NONE:
                    return "None";
                case EtagTSCURRENCY.TS_CURRENCY_USD:
                    return "USD";
                case EtagTSCURRENCY.TS_CURRENCY_EUR:
                    return "EUR";
                case EtagTSCURRENCY.TS_CURRENCY_AUD:
                    return "AUD";
                case EtagTSCURRENCY.TS_CURRENCY_GBP:
                    return "GBP";
                case EtagTSCURRENCY.TS_CURRENCY_NZD:
                    return "NZD";
                case EtagTSCURRENCY.TS_CURRENCY_CAD:
                    return "CAD";
                case EtagTSCURRENCY.TS_CURRENCY_CHF:
                    return "CHF";
                case EtagTSCURRENCY.TS_CURRENCY_HKD:
                    return "HKD";
                case EtagTSCURRENCY.TS_CURRENCY_JPY:
                    return "JPY";
                case EtagTSCURRENCY.TS_CURRENCY_NOK:
                    return "NOK";
                case EtagTSCURRENCY.TS_CURRENCY_SEK:
                    return "SEK";
                case EtagTSCURRENCY.TS_CURRENCY_SGD:
                    return "SGD";
                case EtagTSCURRENCY.TS_CURRENCY_TRY:
                    return "TRY";
                case EtagTSCURRENCY.TS_CURRENCY_ZAR:
                    return "ZAR";
                // COUNT is mapped like a real currency, so it takes part in the reverse scans and
                // Max().
                case EtagTSCURRENCY.TS_CURRENCY_COUNT:
                    return "COUNT";
                default:
                    throw new Exception("EtagTSCURRENCY Uknown");
            }
        }

        /// <summary>
        /// USed for displaying to user
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static string ToCode(EtagTSCURRENCY type)
        {
            // Signs returned here are what ToCurrencyByCode matches against; only NONE reads its
            // sign from the registry cache.
            switch (type)
            {
                case EtagTSCURRENCY.TS_CURRENCY_NONE:
                    return none_sign();
                // USD, AUD and NZD all return "$", and NOK and SEK both return "kr", so the
                // reverse lookup cannot tell these apart.
                case EtagTSCURRENCY.TS_CURRENCY_USD:
                    return "$";
                case EtagTSCURRENCY.TS_CURRENCY_EUR:
                    return "€";
                case EtagTSCURRENCY.TS_CURRENCY_AUD:
                    return "$";
                case EtagTSCURRENCY.TS_CURRENCY_GBP:
                    return "£";
                case EtagTSCURRENCY.TS_CURRENCY_NZD:
                    return "$";
                case EtagTSCURRENCY.TS_CURRENCY_CAD:
                    return "C$";
                case EtagTSCURRENCY.TS_CURRENCY_CHF:
                    return "Fr.";
                case EtagTSCURRENCY.TS_CURRENCY_HKD:
                    return "HK$";
                case EtagTSCURRENCY.TS_CURRENCY_JPY:
                    return "¥";
                case EtagTSCURRENCY.TS_CURRENCY_NOK:
                    return "kr";
                case EtagTSCURRENCY.TS_CURRENCY_SEK:
                    return "kr";
                case EtagTSCURRENCY.TS_CURRENCY_SGD:
                    return "S$";
                case EtagTSCURRENCY.TS_CURRENCY_TRY:
                    return "TRY";
                case EtagTSCURRENCY.TS_CURRENCY_ZAR:
                    return "R";
                case EtagTSCURRENCY.TS_CURRENCY_COUNT:
                    return "COUNT";
                default:
                    throw new Exception("EtagTSCURRENCY Uknown");
            }
        }
        /// <summary>
        /// Used for reading displaing sign, coming from Bloomberg
        /// </summary>
        /// <param name="name"></param>
        /// <param name="noneSign"></param>
        /// <returns></returns>
        public static string ToCodeByName(string name,string noneSign=null)
        {
            // Matching ignores case through ToUpperInvariant; a null name throws before any case
            // is checked.
            switch (name.ToUpperInvariant())
            {
                // Only an exactly empty name maps to the registry sign; whitespace such as " "
                // matches no case and throws.
                case "":
                    return none_sign();
                // "NONE" returns the caller's noneSign when one is given; otherwise control breaks
                // out of the switch to the registry sign at the end.
                case "NONE":
                    if(noneSign!=null)
                        return noneSign;
                    else
                        break; // to break
                case "USD":
                    return "$";
                case "EUR":
                    return "€";
                case "JPY":
                    return "¥";
                // Alias spellings (YEN, STG, SWF/SFR, RUR) map to the same signs as their standard
                // codes.
                case "YEN":
                    return "¥";
                case "GBP":
                    return "£";
                case "STG":
                    return "£";
                case "CHF":
                    return "Fr.";
                case "SWF":
                    return "Fr.";
                case "SFR":
                    return "Fr.";
                case "AUD":
                    return "$";
                case "CAD":
                    return "C$";
                case "SEK":
                    return "kr";
                case "HKD":
                    return "HK$";
                case "NOK":
                    return "kr";
                case "NZD":
                    return "$";
                // MXN, KRW, DKK and RUB have signs here but no enum member in ToString, so they
                // can be displayed but not parsed by ToCurrencyByName.
                case "MXN":
                    return "Mex$";
                case "SGD":
                    return "S$";
                case "KRW":
                    return "₩";
                case "ZAR":
                    return "R";
                case "DKK":
                    return "kr";
                case "RUB":
                    return "р.";
                case "RUR":
                    return "р.";
                case "TRY":
                    return "TRY";
                case "COUNT":
                    return "COUNT";
                default:
                    // Any name not listed, including valid ISO codes absent here, throws instead
                    // of falling back to the "none" sign.
                    throw new Exception("EtagTSCURRENCY Uknown");
            }
            // Reached only through the "NONE" case with noneSign null.
            return none_sign();
        }
        /// <summary>
        /// Used for converting Bmlbrg currencies into solver currencies 
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static EtagTSCURRENCY ToCurrencyByName(string name)
        {
            EtagTSCURRENCY ret = EtagTSCURRENCY.TS_CURRENCY_NONE;
            bool found = false;
            // Null, empty or whitespace-only names give NONE without throwing; "None" in any
            // casing also gives NONE through the scan.
            if (string.IsNullOrWhiteSpace(name))
            {
                return EtagTSCURRENCY.TS_CURRENCY_NONE;
            }

            // Enum.GetValues yields members ordered by their underlying values, and the first
            // match wins.
            foreach (EtagTSCURRENCY type in Enum.GetValues(typeof(EtagTSCURRENCY)))
            {
                // Matching ignores case, so "usd" gives USD, but an alias such as "YEN" throws
                // because only ToString's names are matched.
                if (ToString(type).Equals(name, StringComparison.InvariantCultureIgnoreCase))
                {
                    ret = type;
                    found = true;
                    break;
                }
            }
            if (!found)
            {
                throw new Exception("EtagTSCURRENCY Uknown");
            }

            return ret;
        }
        /// <summary>
        /// USed for converting signs comming from user input.
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public static EtagTSCURRENCY ToCurrencyByCode(string code)
        {
            EtagTSCURRENCY ret = EtagTSCURRENCY.TS_CURRENCY_NONE;
            bool found = false;
            // Scans in value order and compares with ToCode using exact, case-sensitive equality.
            // Because signs are shared, "$" gives whichever of USD, AUD and NZD has the lowest
            // value, and "kr" gives the lower of NOK and SEK.
            foreach (EtagTSCURRENCY type in Enum.GetValues(typeof(EtagTSCURRENCY)))
            {
                // The NONE sign is read through none_sign() on every call, so the result for a
                // given code can change when the registry value changes.
                if (ToCode(type) == code)
                {
                    ret = type;
                    found = true;
                    break;
                }
            }
            if (!found)
            {
                throw new Exception("EtagTSCURRENCY Uknown");
            }

            return ret;
        }
        /// <summary>
        /// Returns max index of currencies for inner usage.
        /// </summary>
        /// <returns></returns>
        public static int Max()
        {
            // Starts from 0, so the result is the largest underlying enum value, or 0 if no member
            // is positive.
            int ret = 0;
            foreach (EtagTSCURRENCY type in Enum.GetValues(typeof(EtagTSCURRENCY)))
            {                
                // Compares the underlying integer values, not the positions given by ToIndex.
                if (ret < (int)type)
                {
                    ret = (int)type;
                }
            }
            return ret;
        }
        /// <summary>
        /// Replaces virtually ToString() of EtagTSCURRENCY enum to use by index in array
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static int ToIndex(EtagTSCURRENCY type)
        {
            // Fixed positions 0 to 15 that do not depend on the enum's numeric values. For
            // example, GBP maps to 4, and COUNT maps to 15 as the last slot.
            switch (type)
            {
                case EtagTSCURRENCY.TS_CURRENCY_NONE:
                    return 0;
                case EtagTSCURRENCY.TS_CURRENCY_USD:
                    return 1;
                case EtagTSCURRENCY.TS_CURRENCY_EUR:
                    return 2;
                case EtagTSCURRENCY.TS_CURRENCY_AUD:
                    return 3;
                case EtagTSCURRENCY.TS_CURRENCY_GBP:
                    return 4;
                case EtagTSCURRENCY.TS_CURRENCY_NZD:
                    return 5;
                case EtagTSCURRENCY.TS_CURRENCY_CAD:
                    return 6;
                case EtagTSCURRENCY.TS_CURRENCY_CHF:
                    return 7;
                case EtagTSCURRENCY.TS_CURRENCY_HKD:
                    return 8;
                case EtagTSCURRENCY.TS_CURRENCY_JPY:
                    return 9;
                case EtagTSCURRENCY.TS_CURRENCY_NOK:
                    return 10;
                case EtagTSCURRENCY.TS_CURRENCY_SEK:
                    return 11;
                case EtagTSCURRENCY.TS_CURRENCY_SGD:
                    return 12;
                case EtagTSCURRENCY.TS_CURRENCY_TRY:
                    return 13;
                case EtagTSCURRENCY.TS_CURRENCY_ZAR:
                    return 14;
                case EtagTSCURRENCY.TS_CURRENCY_COUNT:
                    return 15;
                default:
                    throw new Exception("EtagTSCURRENCY Uknown");
            }
        }
    }
}
