/*
 * Directory settings, each read once when the object is built and written back as soon as DirPath
 * changes. MCDirsBase calls the subclass's GetPath from its constructor and keeps the result as
 * both the current and the cached path. The DirPath setter, RestoreValue and RestoreDefault all
 * persist through SetPath. Subclasses choose the storage: registry values via
 * GetPathImpl/SetPathImpl, product path info, or fixed locations whose SetPath does nothing.
 * Several GetPath overrides check the value with Path.GetFullPath, fall back to DefaultPath when
 * that throws, and create the directory if it is missing.
 */
using ProductPathInfo;
using System;
using System.Collections.Generic;
using BrineLia;
using System.IO;
using System.ComponentModel.Composition;

namespace BeldeRia.Directories.Model
{
    public abstract class MCDirsBase
    {
        private string _dirPath = string.Empty;
        /// <summary>
        /// Holds the value read at construction. It is never updated afterwards, so RestoreValue
        /// always returns to the startup path.
        /// </summary>
        private string _CachedValue;

        protected abstract string GetPath();
        protected abstract void SetPath(string _path);
        protected abstract string DefaultPath();

        /// <summary>
        /// GetPath runs here, before any subclass constructor body, so an override must not depend
        /// on its own instance fields.
        /// </summary>
        protected MCDirsBase()
        {
            // The read value is stored directly in _dirPath, so loading does not go through SetPath
            // and nothing is written back.
            _CachedValue = _dirPath = GetPath();
        }

        public string DirPath
        {
            get
            {
                return _dirPath;
            }
            set
            {
                // The equality check means assigning the same path writes nothing. For example,
                // RestoreValue with no prior change leaves storage untouched.
                if (_dirPath != value)
                {
                    _dirPath = value;
                    SetPath(_dirPath);
                }
            }
        }

        public void RestoreDefault()
        {
            DirPath = DefaultPath();
        }

        public void RestoreValue()
        {
            DirPath = _CachedValue;
        }

        protected string GetPathImpl(string extraPath, string paramName, bool is_local_mashine = true)
        {
            // res starts empty and is filled by reference. is_local_mashine is forwarded
            // unchanged, so the read and write pairs must use the same flag.
            string res = string.Empty;
            RegHelpers.ReadRegistryString(extraPath, paramName, ref res, "", is_local_mashine);
            return res;
        }

        protected bool SetPathImpl(string extraPath, string paramName, string val, bool is_local_mashine = true)
        {
            return RegHelpers.SaveRegistryString(extraPath, paramName, val, is_local_mashine);
        }

        /// <summary>
        /// Проверить что такая дирректория существует и если её нет попробовать создать
        /// </summary>
        /// <param name="_path">Путь до проверяемой директории, если не указан берется из "корневого" внутреннего</param>
        /// <returns>Успешно проверили, или успешно создали директорию</returns>
        public bool CheckExistCreateDir(string _path = null)
        {
            // A null or empty argument checks the object's own current path instead.
            if (string.IsNullOrEmpty(_path))
            {
                _path = _dirPath;
            }

            // Any exception from Exists or CreateDirectory, such as invalid characters or denied
            // access, yields false. After creation, existence is checked again rather than
            // assumed.
            try
            {
                if (Directory.Exists(_path))
                {
                    return true;
                }
                Directory.CreateDirectory(_path);
            }
            catch (Exception)
            {
                return false;
            }
            return Directory.Exists(_path);
        }

        public bool CheckWriteAccess()
        {
            return FileHelper.DirWriteAccessEnable(DirPath);
        }

        public bool GrantWriteModifyAccess()
        {
            return FileHelper.GrantAccess(DirPath, false);
        }

        /// <summary>
        /// Removes tail from the end of origin only when origin ends with it (ordinal,
        /// case-sensitive) and is strictly longer. For example, "D:\Db\FBPORTFOLIO.GDB" becomes
        /// "D:\Db\", while a value equal to the tail stays unchanged.
        /// </summary>
        protected void TryBobtale(ref string origin, string tail)
        {
            if (origin.Length > tail.Length && origin.Substring(origin.Length - tail.Length) == tail)
            {
                origin = origin.Substring(0, origin.Length - tail.Length);
            }
        }

        /// <summary>
        /// The base accepts any path; DBLocation narrows this by requiring the portfolio file to
        /// exist.
        /// </summary>
        public virtual bool IsValid()
        {
            return true;
        }
    }

    /// <summary>
    /// The registry holds the full portfolio database file name, while DirPath is its folder.
    /// Reading strips the file name, and writing rebuilds four file paths from one folder.
    /// </summary>
    public class DBLocation : MCDirsBase
    {
        protected override string GetPath()
        {
            string res = GetPathImpl(@"\Databases\Portfolio", "Path");
            TryBobtale(ref res, "FBPORTFOLIO.GDB");
            try
            {
                // The GetFullPath result is discarded; the call only validates. An empty or
                // malformed value throws, and the default path is used instead.
                Path.GetFullPath(res);
            }
            catch (Exception)
            {
                res = DefaultPath();
            }
            return res;
        }

        protected override void SetPath(string _path)
        {
            string res = _path;
            // The file names below are concatenated directly onto this result.
            res = ProductPathInfo.ProductPathInfo.append_directory_separator(res);
            SetPathImpl(@"\Databases\Portfolio", "Path", res + "FBPORTFOLIO.GDB");
            SetPathImpl(@"\Databases\Portfolio", "DictionaryPath", res + "Dictionary.csv");

            // Cache and storage files go into the same folder, so one DirPath change relocates the
            // portfolio, dictionary, cache and storage settings together.
            SetPathImpl(@"\Databases\Storage", "CachePath", res + "TSCACHE.GDB");
            SetPathImpl(@"\Databases\Storage", "Path", res + "TSSTORAGE.GDB");
        }

        protected override string DefaultPath()
        {
            return ProductPathInfo.ProductPathInfo.DefaultDatabasePath;
        }

        public override bool IsValid()
        {
            // Valid only when the portfolio database file already exists in the chosen folder.
            return File.Exists(ProductPathInfo.ProductPathInfo.append_directory_separator(DirPath) + "FBPORTFOLIO.GDB");
        }
    }

    public class TSCacheLocation : MCDirsBase
    {
        protected override string GetPath()
        {
            string res = GetPathImpl("", "TSServerCachePath");
            try
            {
                Path.GetFullPath(res);
            }
            catch (Exception)
            {
                res = DefaultPath();
            }
            // Runs during construction, so reading the setting can create a folder. The path is
            // returned whether or not creation succeeded.
            CheckExistCreateDir(res);
            return res;
        }

        protected override void SetPath(string _path)
        {
            string res = _path;
            res = ProductPathInfo.ProductPathInfo.append_directory_separator(res);
            SetPathImpl("", "TSServerCachePath", res);
        }

        protected override string DefaultPath()
        {
            const string TSSERVER_CACHE_FOLDER = "Cache";
            string data_path = ProductPathInfo.ProductPathInfo.ProductLocalApplicationDataPath;
            // Builds the data path plus "Cache" and a trailing backslash, e.g. a data path
            // "C:\AppData\Product\" gives "C:\AppData\Product\Cache\".
            return string.Format("{0}{1}\\", ProductPathInfo.ProductPathInfo.append_directory_separator(data_path), TSSERVER_CACHE_FOLDER);
        }
    }

    public class StudiesLocation : MCDirsBase
    {
        protected override string GetPath()
        {
            string res = GetPathImpl("", "StudiesPath");
            try
            {
                Path.GetFullPath(res);
            }
            catch (Exception)
            {
                res = DefaultPath();
            }
            CheckExistCreateDir(res);
            return res;
        }

        protected override void SetPath(string _path)
        {
            string res = _path;
            res = ProductPathInfo.ProductPathInfo.append_directory_separator(res);
            SetPathImpl("", "StudiesPath", res);
        }

        protected override string DefaultPath()
        {
            return ProductPathInfo.ProductPathInfo.DefaultStudiesDataPath;
        }
    }

    public class LogsLocation : MCDirsBase
    {
        /// <summary>
        /// The log path comes from product path info, not from this class's registry values, while
        /// SetPath writes to a separate key with SaveRegistryStringEx.
        /// </summary>
        protected override string GetPath()
        {
            string res = ProductPathInfo.ProductPathInfo.ProductLogPath;
            // For a log path ending in CompanyName\ProductName\, DirPath becomes the folder above
            // those two levels.
            TryBobtale(ref res, string.Format(@"{0}\{1}\", ProductPathInfo.ProductPathInfo.CompanyName, ProductPathInfo.ProductPathInfo.ProductName));
            try
            {
                Path.GetFullPath(res);
            }
            catch (Exception)
            {
                res = DefaultPath();
            }
            CheckExistCreateDir(res);
            return res;
        }

        protected override void SetPath(string _path)
        {
            string res = _path;
            res = ProductPathInfo.ProductPathInfo.append_directory_separator(res);
            RegHelpers.SaveRegistryStringEx(@"Software\IxteTo\", "BugSlayer", @"BugSlayer\Log Directory", res);
        }

        protected override string DefaultPath()
        {
            return ProductPathInfo.ProductPathInfo.append_directory_separator(ProductPathInfo.ProductPathInfo.LocalApplicationDataPath);
        }
    }

    public class OPTLocation : MCDirsBase
    {
        protected override string GetPath()
        {
            // Passing false here and in SetPath keeps this location's read and write pointed at
            // the same registry scope.
            string res = GetPathImpl("", "TradingCenterLogsPath", false);
            try
            {
                Path.GetFullPath(res);
            }
            catch (Exception)
            {
                res = DefaultPath();
            }
            CheckExistCreateDir(res);
            return res;
        }

        protected override void SetPath(string _path)
        {
            string res = _path;
            res = ProductPathInfo.ProductPathInfo.append_directory_separator(res);
            SetPathImpl("", "TradingCenterLogsPath", res, false);
        }

        protected override string DefaultPath()
        {
            return ProductPathInfo.ProductPathInfo.DefaultOPTDataPath;
        }
    }

    /// <summary>
    /// Always starts from the system temp folder. SetPath stores nothing, so a changed DirPath
    /// lasts only for this object.
    /// </summary>
    public class TempFilesLocation : MCDirsBase
    {
        protected override string GetPath()
        {
            return DefaultPath();
        }

        protected override void SetPath(string _path)
        {
            // Ничего не делаем
        }

        protected override string DefaultPath()
        {
            return Path.GetTempPath();
        }
    }

    public class GCCLocation : MCDirsBase
    {
        /// <summary>
        /// The folder is fixed under the product path; SetPath does not persist changes, and the
        /// folder is created on construction if missing.
        /// </summary>
        protected override string GetPath()
        {
            var res = DefaultPath();
            CheckExistCreateDir(res);
            return res;
        }

        protected override void SetPath(string _path)
        {
            // Ничего не делаем
        }

        protected override string DefaultPath()
        {
            return ProductPathInfo.ProductPathInfo.ProductPath + @"make\MinGW64\bin\";
        }
    }
}
