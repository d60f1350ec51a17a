/*
 * Every public method builds a key path with Join and goes through ReadValue or WriteValue, which
 * open the hive with OpenBase and Open and turn any exception into null or false. The read helpers
 * then convert the raw object. Multi-strings are joined by line breaks and surrounding single
 * quotes can be dropped. DWORDs are also accepted as QWORDs or numeric strings. Doubles are stored
 * as invariant round-trip strings and parsed invariantly, then by the current culture. Writing
 * creates missing keys, and key listing and deletion always use HKEY_CURRENT_USER in the default
 * view.
 */
using System;
using System.Globalization;
using System.Linq;
using Microsoft.Win32;

namespace BrineLia
{
    /// <summary>
    /// Reads and saves settings in the registry. A path without a base key is taken under the product's
    /// key (ProductPathInfo.ProductRegistry) of HKEY_CURRENT_USER, or of HKEY_LOCAL_MACHINE when asked.
    /// The seven-argument forms take a base key under the hive and the registry view (null: the process's own).
    /// The Read* methods return true when the value was found; when it is missing, a non-null default is
    /// stored into the value and the value is otherwise left as it was.
    /// </summary>
    public static class RegHelpers
    {
        /// <summary>
        /// The product key is read again on every call, so a changed value applies to the next
        /// call.
        /// </summary>
        private static string ProductKey => ProductPathInfo.ProductPathInfo.ProductRegistry;

        private static string Join(string basePath, string subPath)
        {
            // Backslashes are trimmed from both ends of each part and null counts as empty. For
            // example, ("\\Soft\\App\\", "Grid\\") gives "Soft\\App\\Grid", and an empty part
            // yields just the other one.
            basePath = (basePath ?? string.Empty).Trim('\\');
            subPath = (subPath ?? string.Empty).Trim('\\');
            if (basePath.Length == 0) return subPath;
            if (subPath.Length == 0) return basePath;
            return basePath + "\\" + subPath;
        }

        private static RegistryKey OpenBase(bool isLocalMachine, bool? is64)
        {
            var hive = isLocalMachine ? RegistryHive.LocalMachine : RegistryHive.CurrentUser;
            // RegistryView.Default is the view that matches the process's bitness; true or false
            // forces the 64-bit or 32-bit view.
            var view = is64 == null ? RegistryView.Default : (is64.Value ? RegistryView.Registry64 : RegistryView.Registry32);
            return RegistryKey.OpenBaseKey(hive, view);
        }

        private static RegistryKey Open(string fullPath, bool write, bool isLocalMachine, bool? is64)
        {
            // The sub-key is a handle of its own, so disposing the base key here leaves it usable;
            // the caller disposes it.
            using (var root = OpenBase(isLocalMachine, is64))
            {
                // CreateSubKey opens a writable key and creates every missing level of the path;
                // OpenSubKey opens the key read-only and returns null when it is missing.
                return write ? root.CreateSubKey(fullPath) : root.OpenSubKey(fullPath, false);
            }
        }

        private static object ReadValue(string fullPath, string name, bool isLocalMachine, bool? is64)
        {
            try
            {
                using (var key = Open(fullPath, false, isLocalMachine, is64))
                {
                    // A missing key (through ?.) and a missing value both give null, which the
                    // Read* helpers treat alike.
                    return key?.GetValue(name);
                }
            }
            catch (Exception)
            {
                // An unreadable key, for example one this user is denied, reads as missing, so the
                // caller's default applies.
                return null;
            }
        }

        private static bool WriteValue(string fullPath, string name, object value, RegistryValueKind kind,
            out string errorMessage, bool isLocalMachine, bool? is64)
        {
            errorMessage = null;
            try
            {
                using (var key = Open(fullPath, true, isLocalMachine, is64))
                {
                    // A null name becomes the empty name, which is the key's default (unnamed)
                    // value.
                    key.SetValue(name ?? string.Empty, value, kind);
                }
                return true;
            }
            catch (Exception ex)
            {
                // Only the overloads with an errorMessage parameter pass this on; the others
                // discard it.
                errorMessage = ex.Message;
                return false;
            }
        }

        // ---- strings ----

        public static bool ReadRegistryString(string subPath, string name, ref string value, string defaultValue = null,
            bool isLocalMachine = false, bool bSingleQuotesOn = true)
        {
            // This overload uses the process's own registry view and lets the caller keep the
            // quotes; the base-path overload always strips them.
            return ReadString(Join(ProductKey, subPath), name, ref value, defaultValue, isLocalMachine, null, bSingleQuotesOn);
        }

        public static bool ReadRegistryString(string basePath, string subPath, string name, ref string value,
            string defaultValue = null, bool isLocalMachine = false, bool? is64 = null)
        {
            return ReadString(Join(basePath, subPath), name, ref value, defaultValue, isLocalMachine, is64, true);
        }

        private static bool ReadString(string fullPath, string name, ref string value, string defaultValue,
            bool isLocalMachine, bool? is64, bool singleQuotesOn)
        {
            var raw = ReadValue(fullPath, name, isLocalMachine, is64);
            if (raw == null)
            {
                // Without a default the caller's ref value stays untouched, so it can carry its
                // own fallback.
                if (defaultValue != null) value = defaultValue;
                return false;
            }
            // A REG_MULTI_SZ value is joined with line breaks and any other kind is formatted
            // invariantly, so a DWORD 5 becomes "5". Quote stripping then turns "'abc'" into
            // "abc", while a lone "'" is kept.
            var s = raw is string[] lines ? string.Join(Environment.NewLine, lines) : Convert.ToString(raw, CultureInfo.InvariantCulture);
            // Values written by the native side may stand in single quotes.
            if (singleQuotesOn && s.Length >= 2 && s[0] == '\'' && s[s.Length - 1] == '\'')
                s = s.Substring(1, s.Length - 2);
            value = s;
            return true;
        }

        public static bool SaveRegistryString(string subPath, string name, string value, bool isLocalMachine = false)
        {
            // A null value is saved as an empty string, so the value still exists afterwards.
            return WriteValue(Join(ProductKey, subPath), name, value ?? string.Empty, RegistryValueKind.String, out _, isLocalMachine, null);
        }

        public static bool SaveRegistryString(string basePath, string subPath, string name, string value,
            out string errorMessage, bool isLocalMachine, bool? is64)
        {
            return WriteValue(Join(basePath, subPath), name, value ?? string.Empty, RegistryValueKind.String, out errorMessage, isLocalMachine, is64);
        }

        /// <summary>Saves a string under a key given from the hive's root; a name with a path puts the value in that sub-key.</summary>
        public static bool SaveRegistryStringEx(string basePath, string subPath, string name, string value)
        {
            var path = Join(basePath, subPath);
            // Example: basePath "Soft", subPath "App" and name "Grid\\Width" write the value Width
            // into Soft\\App\\Grid. This write always goes to HKEY_CURRENT_USER in the default
            // view.
            var slash = name.LastIndexOf('\\');
            if (slash >= 0)
            {
                path = Join(path, name.Substring(0, slash));
                name = name.Substring(slash + 1);
            }
            return WriteValue(path, name, value ?? string.Empty, RegistryValueKind.String, out _, false, null);
        }

        public static bool ReadRegistryStringCollection(string subPath, string name, ref string[] value, string[] defaultValue = null)
        {
            var raw = ReadValue(Join(ProductKey, subPath), name, false, null);
            if (raw == null)
            {
                if (defaultValue != null) value = defaultValue;
                return false;
            }
            // A value that is not a multi-string comes back as a one-element array.
            value = raw as string[] ?? new[] { Convert.ToString(raw, CultureInfo.InvariantCulture) };
            return true;
        }

        public static bool SaveRegistryStringCollection(string subPath, string name, string[] value)
        {
            // A null array is saved as an empty multi-string.
            return WriteValue(Join(ProductKey, subPath), name, value ?? new string[0], RegistryValueKind.MultiString, out _, false, null);
        }

        // ---- DWORDs ----

        public static bool ReadRegistryDWORD(string subPath, string name, ref int value, int? defaultValue = null,
            bool isLocalMachine = false, bool? is64 = null)
        {
            return ReadDword(Join(ProductKey, subPath), name, ref value, defaultValue, isLocalMachine, is64);
        }

        public static bool ReadRegistryDWORD(string basePath, string subPath, string name, ref int value,
            int? defaultValue, bool isLocalMachine, bool? is64)
        {
            return ReadDword(Join(basePath, subPath), name, ref value, defaultValue, isLocalMachine, is64);
        }

        private static bool ReadDword(string fullPath, string name, ref int value, int? defaultValue, bool isLocalMachine, bool? is64)
        {
            var raw = ReadValue(fullPath, name, isLocalMachine, is64);
            int result;
            // REG_DWORD arrives as int, and REG_QWORD arrives as long and is kept to its low 32
            // bits, so 0x100000005 gives 5. A string is trimmed and parsed invariantly, so " 42 "
            // gives 42. Binary data or unparsable text counts as missing.
            if (raw is int i) result = i;
            else if (raw is long l) result = unchecked((int)l);
            else if (raw is string s && int.TryParse(s.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out var parsed)) result = parsed;
            else
            {
                if (defaultValue != null) value = defaultValue.Value;
                return false;
            }
            value = result;
            return true;
        }

        public static bool SaveRegistryDWORD(string subPath, string name, int value, bool isLocalMachine = false)
        {
            return WriteValue(Join(ProductKey, subPath), name, value, RegistryValueKind.DWord, out _, isLocalMachine, null);
        }

        public static bool SaveRegistryDWORD(string basePath, string subPath, string name, int value,
            out string errorMessage, bool isLocalMachine, bool? is64)
        {
            return WriteValue(Join(basePath, subPath), name, value, RegistryValueKind.DWord, out errorMessage, isLocalMachine, is64);
        }

        // ---- doubles (kept as invariant strings) ----

        public static bool ReadRegistryDouble(string subPath, string name, ref double value, double? defaultValue = null,
            bool isLocalMachine = false)
        {
            return ReadDouble(Join(ProductKey, subPath), name, ref value, defaultValue, isLocalMachine, null);
        }

        public static bool ReadRegistryDouble(string basePath, string subPath, string name, ref double value,
            bool isLocalMachine, double? defaultValue, bool? is64)
        {
            return ReadDouble(Join(basePath, subPath), name, ref value, defaultValue, isLocalMachine, is64);
        }

        private static bool ReadDouble(string fullPath, string name, ref double value, double? defaultValue, bool isLocalMachine, bool? is64)
        {
            var raw = ReadValue(fullPath, name, isLocalMachine, is64);
            double result;
            // Integers stored as DWORD or QWORD are accepted. A string is parsed invariantly
            // first, then by the current culture. So "1.5" always reads, and "1,5" reads as 1.5
            // under a culture whose decimal separator is a comma.
            if (raw is int i) result = i;
            else if (raw is long l) result = l;
            else if (raw is string s && (double.TryParse(s.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out result)
                                         || double.TryParse(s.Trim(), NumberStyles.Float, CultureInfo.CurrentCulture, out result)))
            {
            }
            else
            {
                if (defaultValue != null) value = defaultValue.Value;
                return false;
            }
            value = result;
            return true;
        }

        public static bool SaveRegistryDouble(string subPath, string name, double value, bool isLocalMachine = false)
        {
            // The "R" format round-trips the double, and the invariant culture always writes a
            // dot, so 0.1 is stored as "0.1".
            return WriteValue(Join(ProductKey, subPath), name, value.ToString("R", CultureInfo.InvariantCulture),
                RegistryValueKind.String, out _, isLocalMachine, null);
        }

        public static bool SaveRegistryDouble(string basePath, string subPath, string name, double value,
            out string errorMessage, bool isLocalMachine, bool? is64)
        {
            return WriteValue(Join(basePath, subPath), name, value.ToString("R", CultureInfo.InvariantCulture),
                RegistryValueKind.String, out errorMessage, isLocalMachine, is64);
        }

        // ---- keys ----

        /// <summary>The names of the sub-keys of a key.</summary>
        public static bool ReadRegistryKeysBySubPath(string subPath, ref string[] keys)
        {
            return ReadRegistryKeysBySubPath(ProductKey, subPath, ref keys);
        }

        public static bool ReadRegistryKeysBySubPath(string basePath, string subPath, ref string[] keys)
        {
            try
            {
                // Listing always reads HKEY_CURRENT_USER in the default view; on a missing key or
                // an error the ref array is left as it was.
                using (var key = Open(Join(basePath, subPath), false, false, null))
                {
                    if (key == null) return false;
                    keys = key.GetSubKeyNames();
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>The names of the values of a key.</summary>
        public static bool ReadRegistryNamesKeyBySubPath(string basePath, string subPath, ref string[] names)
        {
            try
            {
                using (var key = Open(Join(basePath, subPath), false, false, null))
                {
                    if (key == null) return false;
                    names = key.GetValueNames();
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>Deletes the sub-keys of a key (all of them, or those named), with their trees.</summary>
        public static bool RemoveRegistryKeys(string subPath, string[] names = null)
        {
            try
            {
                // The key is opened for writing, which creates it when missing; it then has no
                // sub-keys to delete, and the call returns true.
                using (var key = Open(Join(ProductKey, subPath), true, false, null))
                {
                    // Without names every sub-key is deleted. Given names are matched
                    // case-insensitively against the current sub-keys, so names that do not exist
                    // are skipped rather than failing in DeleteSubKeyTree.
                    foreach (var sub in names ?? key.GetSubKeyNames())
                    {
                        if (key.GetSubKeyNames().Contains(sub, StringComparer.OrdinalIgnoreCase))
                            key.DeleteSubKeyTree(sub);
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>Deletes one value of a key.</summary>
        public static bool RemoveRegistryKey(string subPath, string name)
        {
            try
            {
                using (var key = Open(Join(ProductKey, subPath), true, false, null))
                {
                    // A missing value is not an error here; opening for writing also creates the
                    // key if needed.
                    key.DeleteValue(name, false);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
