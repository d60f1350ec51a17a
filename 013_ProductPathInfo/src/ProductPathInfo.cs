/*
 * Gathers the registry keys, folder and file locations and identity strings for one product, and
 * wraps message boxes that use the product name as their caption. The company and product names
 * come from the version resource of the running executable. The static readonly fields build fixed
 * paths from those names once, when the class is initialised. The properties read the version
 * resource or the registry again on every access. Properties backed by the registry go through
 * get_registry_path or get_registry_directory, which return the stored value or a default; the
 * directory form adds a trailing separator.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using System.Reflection;

namespace ProductPathInfo
{
    public static class ProductPathInfo
	{
		public static readonly string MailPHPUrl = 
			@"https://www.vendor.example/mailer/mail.php";

		/// <summary>
		/// Has no root hive, so it can be prefixed with HKEY_LOCAL_MACHINE or HKEY_CURRENT_USER
		/// below; RegisterPath builds the same string on each call. Static initialisers run in
		/// textual order, so every field here may only use fields declared above it.
		/// </summary>
		public static readonly string ProductRegistry = 
			String.Format(@"Software\{0}\{1}", CompanyName, ProductName);
		/// <summary>
		/// Begins with the hive name, such as HKEY_CURRENT_USER, because Registry.GetValue needs a
		/// full key name including its root.
		/// </summary>
		public static readonly string bugSlayerKey =
			String.Format(@"{0}\Software\{1}\{2}", Registry.CurrentUser.Name, CompanyName, "BugSlayer");
		public static readonly string bugSlayerProductKey =
			String.Format(@"{0}\{1}", bugSlayerKey, ProductName);
		public static readonly string HKLMProductRegistry = 
			String.Format(@"{0}\{1}", Registry.LocalMachine.Name, ProductRegistry);
		public static readonly string HKCUProductRegistry = 
			String.Format(@"{0}\{1}", Registry.CurrentUser.Name, ProductRegistry);
		public static readonly string DatabaseRegistry = 
			String.Format(@"{0}\{1}", HKLMProductRegistry, "Databases");
		public static readonly string DatabasePortfolioRegistry = 
			String.Format(@"{0}\{1}", DatabaseRegistry, "Portfolio");
		public static readonly string DatabaseStorageRegistry = 
			String.Format(@"{0}\{1}", DatabaseRegistry, "Storage");
		public static readonly string DatafeedsRegistry =
			String.Format(@"{0}\{1}", HKCUProductRegistry, "Datafeeds");
		/// <summary>
		/// Sits directly under the per-user product key, not under DatafeedsRegistry like the
		/// MetaStock key.
		/// </summary>
		public static readonly string LMAXDatafeedRegistry =
			String.Format(@"{0}\{1}", HKCUProductRegistry, "LMAX");
		public static readonly string MetaStockDatafeedRegistry =
			String.Format(@"{0}\{1}", DatafeedsRegistry, "tsMSDataFeed");
		public static readonly string HistoryLoaderRegistry =
			String.Format(@"{0}\{1}", HKCUProductRegistry, "History Loader Scheduler");

		/// <summary>
		/// Application.StartupPath has no trailing separator, so one is appended here.
		/// </summary>
		public static readonly string ProductPath = Application.StartupPath + @"\";

		public static readonly string CommonApplicationDataPath = 
			Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

		public static readonly string ApplicationDataPath = 
			Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
		
		public static readonly string LocalApplicationDataPath =
			Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

		public static readonly string ProductCommonApplicationDataPath =
			String.Format(@"{0}\{1}\{2}", 
				CommonApplicationDataPath, CompanyName, ProductName);

		public static readonly string ProductApplicationDataPath =
			String.Format(@"{0}\{1}\{2}", 
				ApplicationDataPath, CompanyName, ProductName);

		public static readonly string ProductLocalApplicationDataPath =
			String.Format(@"{0}\{1}\{2}", 
				LocalApplicationDataPath, CompanyName, ProductName);

		/// <summary>
		/// Path.GetTempPath already ends with a separator, which is why the format puts none
		/// between the two parts.
		/// </summary>
		public static readonly string CompanyTempPath =
			String.Format(@"{0}{1}\", Path.GetTempPath(), CompanyName);

		public static readonly string PaperTradingDataPath =
			String.Format(@"{0}\{1}\", ProductCommonApplicationDataPath, "PaperTrading");

		public static readonly string quikFolder = 
			String.Format(@"{0}\{1}\{2}\", 
				LocalApplicationDataPath, CompanyName, "DataServer Quik");

		public static readonly string DefaultDatabasePath = 
			String.Format(@"{0}\{1}\", ProductCommonApplicationDataPath, "Databases");

		public static readonly string DefaultStudiesDataPath =
			String.Format(@"{0}\{1}\", ProductCommonApplicationDataPath, "StudyServer");

		public static readonly string DefaultOPTDataPath =
			String.Format(@"{0}\{1}\", ProductCommonApplicationDataPath, "TradingCenter");

        /// <summary>
        /// Reads the registry once, during type initialisation, through DictionaryFilePath. A later
        /// change to DictionaryPath is not seen here. For example, "Dictionary.csv" becomes
        /// "Dictionary.ucs2.csv". This only works because DatabasePortfolioRegistry and
        /// DefaultDatabasePath are declared earlier.
        /// </summary>
        public static readonly string UnicodeDictionaryFilePath =
            Path.ChangeExtension(DictionaryFilePath, ".ucs2.csv");

		public static readonly string HotKeysFilePath =
			String.Format(@"{0}\{1}\{2}", 
                ProductApplicationDataPath, "HotKeys", "hotkeys");

		public static readonly string CommissionsFilePath =
			String.Format(@"{0}\{1}\{2}", 
				ProductApplicationDataPath, "Commissions", "commissions");

		public static readonly string DataCollectSettingsFilePath =
			String.Format(@"{0}\{1}", 
				ProductApplicationDataPath, "DataCollectSettings.xml");

        public static readonly string FeedbackSettingsFilePath =
            String.Format(@"{0}\{1}",
                ProductApplicationDataPath, "Feedback.config");

		public static readonly string TradingCenterProfilesPath = 
			String.Format(@"{0}\{1}\{2}\", 
				ProductApplicationDataPath, "TradingCenter", "Profiles");

		public static readonly string TradingCenterATMPath =
			String.Format(@"{0}\{1}\{2}\",
				ProductApplicationDataPath, "TradingCenter", "ATM");

		public static readonly string PLEditorDataPath =
			String.Format(@"{0}\{1}\", 
				ProductApplicationDataPath, "PLEditor");

		public static readonly string DefaultCustomResolutionsPath =
			String.Format(@"{0}\{1}\", 
				ProductCommonApplicationDataPath, "CustomResolutions");

		/// <summary>
		/// DefaultCustomResolutionsPath already ends with a backslash, so the parts are joined with
		/// no separator; the next two fields rely on the same fact.
		/// </summary>
		public static readonly string CustomResolutionsEditorDataPath =
			String.Format(@"{0}{1}\",
				DefaultCustomResolutionsPath, "Editor");

		public static readonly string DefaultCustomResolutionsFilePath =
			String.Format(@"{0}{1}",
				DefaultCustomResolutionsPath, "CustomResolutions.xml");

		public static readonly string DefaultCustomResolutionsRemoveFilePath =
			String.Format(@"{0}{1}",
				DefaultCustomResolutionsPath, "CustomResolutionsRemove.tmp");

		public static readonly string DefaultUDBRPath
			= String.Format(@"{0}\{1}\", 
				ProductCommonApplicationDataPath, "UDBR");         

		public static readonly string ASCIIExportSchedulerPath = 
			String.Format(@"{0}\{1}\{2}", 
				ProductCommonApplicationDataPath, "ASCIIExportScheduler", "tasks.bin");

        public static readonly string RobustnessDataPath =
            String.Format(@"{0}\{1}\",
                ProductApplicationDataPath, "Robustness");

        public static readonly string CASDataPath =
            String.Format(@"{0}\{1}\",
                ProductApplicationDataPath, "CAS");

		public static readonly string HistoryLoaderSchedulerPath =
			String.Format(@"{0}\{1}\{2}",
				ProductCommonApplicationDataPath, "HistoryLoaderScheduler", "tasks.bin");

		/// <summary>
		/// Local per-user data under company\HistoryLoaderScheduler\product. HistoryLoaderLogsPath
		/// uses it as the fallback.
		/// </summary>
		public static readonly string HistoryLoaderDefaultLogsPath =
			String.Format(@"{0}\{1}\{2}\{3}",
				LocalApplicationDataPath, CompanyName, "HistoryLoaderScheduler", ProductName);

        /// <summary>
        /// The Global\ prefix puts the named kernel event in the session-wide namespace, so
        /// processes in other sessions can open it by this name.
        /// </summary>
        public static readonly string LogoutEventName =
            string.Format(@"Global\LogoutEvent_{0}", ProductName);

        /// <summary>
        /// Every MessageBox overload ends in the four-argument form below. This one shows only OK
        /// with a warning icon.
        /// </summary>
        public static void MessageBox(IWin32Window Parent, string _message)
        {
            MessageBox(Parent, _message, System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
		public static void MessageBox(string _message)
		{
			MessageBox(null, _message);
		}

        public static DialogResult MessageBox(string _message, MessageBoxButtons buttons)
        {
            return MessageBox(null, _message, buttons, MessageBoxIcon.None);
        }

        public static DialogResult MessageBox(string _message, 
            MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox(null, _message, buttons, icon);
        }

        /// <summary>
        /// The caption is always ProductName. A null Parent shows the box without an owner window.
        /// </summary>
        public static DialogResult MessageBox(IWin32Window Parent, string _message,
            MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return System.Windows.Forms.MessageBox.Show(Parent, _message,
                ProductPathInfo.ProductName, buttons, icon);
        }

        public static string AssemblyTitle
        {
            get
            {
                // Reads the title from the entry assembly's attributes; when none is found, it
                // falls back to the current process name.
                object[] Attrs = Assembly.GetEntryAssembly().GetCustomAttributes(
                    typeof(AssemblyTitleAttribute), true);
                if (Attrs != null && Attrs.Length > 0 && Attrs[0] is AssemblyTitleAttribute)
                {
                    return (Attrs[0] as AssemblyTitleAttribute).Title;
                }
                return Process.GetCurrentProcess().ProcessName;
            }
        }

        /// <summary>
        /// Reads the version resource of the main module again on every call. The static fields
        /// above capture this value only once, when the class is initialised.
        /// </summary>
        public static string ProductName
        {
            get
            {
                ProcessModule pm = Process.GetCurrentProcess().MainModule;
                FileVersionInfo fileVersionInfo = pm.FileVersionInfo;
                return fileVersionInfo.ProductName;
            }
        }

        public static string ProductVersion
        {
            get
            {
                ProcessModule pm = Process.GetCurrentProcess().MainModule;
                FileVersionInfo fileVersionInfo = pm.FileVersionInfo;
                return fileVersionInfo.ProductVersion;
            }
        }

        /// <summary>
        /// Joins the stage name with the number inside the stage when that number is above zero.
        /// For example, 203 gives "Beta" plus 3, which is "Beta 3", and 200 gives just "Beta".
        /// Codes outside 100–599 give an empty string without computing a number.
        /// </summary>
        public static string GetProductRevision(int type)
        {
            string revisionType = GetProductRevisionName(type);
            if (String.IsNullOrEmpty(revisionType) == false)
            {
                int revision = GetProductRevisionNum(type);
                revisionType = String.Format("{0}{1}",
                    revisionType,
                    (revision > 0 ? String.Format(" {0}", revision) : ""));
            }
            return revisionType;
        }

        /// <summary>
        /// The hundreds band picks the stage. Each band is half-open, so 199 is "Alpha" and 200 is
        /// "Beta".
        /// </summary>
        public static string GetProductRevisionName(int type)
        {
            if (type >= 100 && type < 200)
            {
                return "Alpha";
            }
            else if (type >= 200 && type < 300)
            {
                return "Beta";
            }
            else if (type >= 300 && type < 400)
            {
                return "Release Candidate";
            }
            else if (type >= 400 && type < 500)
            {
                return "Release";
            }
            else if (type >= 500 && type < 600)
            {
                return "Service Pack";
            }

            return "";
        }

        /// <summary>
        /// Removes the whole hundreds, using floor division on a double. For example, 203 −
        /// floor(2.03)·100 = 3. For negative input the floor rounds down, so −5 gives −5 − (−100) =
        /// 95.
        /// </summary>
        public static int GetProductRevisionNum(int type)
        {
            return type - (int)(Math.Floor((double)type / 100) * 100);
        }

        public static string ProductCopyright
        {
            get
            {
                ProcessModule pm = Process.GetCurrentProcess().MainModule;
                FileVersionInfo fileVersionInfo = pm.FileVersionInfo;
                return fileVersionInfo.LegalCopyright;
            }
        }

        public static string CompanyName
        {
            get
            {
                ProcessModule pm = Process.GetCurrentProcess().MainModule;
                FileVersionInfo fileVersionInfo = pm.FileVersionInfo;
                return fileVersionInfo.CompanyName;
            }
        }

        public static string NamesPath
        {
            get
            {
                return string.Format(@"{0}\{1}", CompanyName, ProductName);
            }
        }

        public static string RegisterPath
        {
            get
            {
                return String.Format(@"Software\{0}", NamesPath);
            }
        }

        public static string ApplicationData
        {
            get
            {
                return ProductCommonApplicationDataPath;
            }
        }

        public static string ProductApplicationName
        {
            get
            {
                ProcessModule pm = Process.GetCurrentProcess().MainModule;
                return pm.FileName;
            }
        }

        /// <summary>
        /// The second argument is used as the registry value name. Registry.GetValue returns null
        /// when the key does not exist, and returns defaultPath when the value is absent. The empty
        /// check also replaces a stored empty string with the default.
        /// </summary>
        static string get_registry_path(string keyName, string subkeyName, string defaultPath)
        {
            object value = Registry.GetValue(keyName, subkeyName, defaultPath);
            string filePath = value != null ? value.ToString() : null;
            if (string.IsNullOrEmpty(filePath))
            {
                filePath = defaultPath;
            }
            return filePath;
        }

        /// <summary>
        /// Uses the same lookup as get_registry_path, then makes sure the result ends with a
        /// separator. An empty default stays empty.
        /// </summary>
        public static string get_registry_directory(string keyName, string subkeyName, string defaultPath)
        {
            object value = Registry.GetValue(keyName, subkeyName, defaultPath);
            string path = value != null ? value.ToString() : null;
            if (string.IsNullOrEmpty(path))
            {
                path = defaultPath;
            }

            return append_directory_separator(path);
        }

        /// <summary>
        /// Null or empty input is returned unchanged, so no lone separator is produced. Otherwise
        /// the separator is added only when it is missing.
        /// </summary>
        public static string append_directory_separator(string path)
        {
            if (string.IsNullOrEmpty(path) == true)
                return path;

            var directorySeparator = string.Format("{0}", Path.DirectorySeparatorChar);

            return path.EndsWith(directorySeparator) == false ? path + directorySeparator : path;
        }

        public static string QuikFolderReg
        {
            get
            {
                // The trailing backslash from get_registry_directory is trimmed before formatting,
                // so the path has no doubled separator. For example, a stored "D:\Logs" becomes
                // "D:\Logs\", then "D:\Logs", then "D:\Logs\<company>\DataServer Quik\".
                return string.Format(@"{0}\{1}\{2}\", 
                            get_registry_directory(bugSlayerKey, @"BugSlayer\Log Directory",
                                LocalApplicationDataPath).TrimEnd(new char[] { '\\' }),
                            CompanyName, "DataServer Quik");
            }
        }

        public static string[] MetaStockDataFolders
        {
            get
            {
                // MSDataPath holds several folders separated by tabs. When it is missing, the
                // empty default splits into an empty array, because empty entries are removed.
                return get_registry_path(
                    MetaStockDatafeedRegistry, "MSDataPath", "").Split(
                        new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
            }
        }

        public static string TSServerCachePath
        {
            get
            {
                // The directory result already ends with a separator, so "Cache\" is appended
                // directly. Without a registry value it falls under
                // ProductLocalApplicationDataPath.
                return String.Format(@"{0}{1}\",
                      get_registry_directory(HKLMProductRegistry, "TSServerCachePath", ProductLocalApplicationDataPath), "Cache");
            }
        }

        public static string StudiesDataPath
        {
            get
            {
                return get_registry_directory(HKLMProductRegistry,
                    "StudiesPath", DefaultStudiesDataPath);
            }
        }

        public static string ProductLogPath
        {
            get
            {
                // Same trimming as QuikFolderReg, but the last segment is the product name.
                return string.Format(@"{0}\{1}\{2}\", 
                            get_registry_directory(bugSlayerKey, "BugSlayer\\Log Directory",
                                LocalApplicationDataPath).TrimEnd(new char[] { '\\' }),
                            CompanyName, ProductName);
            }
        }

        public static string ProductLogPathDefault
        {
            get
            {
                // Same shape as ProductLogPath, but it never reads the registry.
                return string.Format(@"{0}\{1}\{2}\",
                            LocalApplicationDataPath.TrimEnd(new char[] { '\\' }),
                            CompanyName, ProductName);
            }
        }

        public static string OPTDataPath
        {
            get
            {
                return get_registry_directory(HKLMProductRegistry,
                    "TradingCenterLogsPath", DefaultOPTDataPath);
            }
        }

        public static string PortfolioGDBFilePath
        {
            get
            {
                // Returns a file path, so get_registry_path is used and no separator is added. The
                // default file name is joined to DefaultDatabasePath, which already ends with a
                // backslash.
                return get_registry_path(DatabasePortfolioRegistry, 
                    "Path", DefaultDatabasePath + "FBPORTFOLIO.GDB");
            }
        }

        public static string DictionaryFilePath
        {
            get
            {
                // Also the source of UnicodeDictionaryFilePath, which takes its value once at type
                // initialisation.
                return get_registry_path(DatabasePortfolioRegistry,
                    "DictionaryPath", DefaultDatabasePath + "Dictionary.csv");          
            }
        }

        public static string StorageGDBFilePath
        {
            get
            {
                return get_registry_path(DatabaseStorageRegistry,
                    "Path", DefaultDatabasePath + "TSSTORAGE.GDB");
            }
        }

        public static string CacheGDBFilePath
        {
            get
            {
                return get_registry_path(DatabaseStorageRegistry,
                    "CachePath", DefaultDatabasePath + "TSCACHE.GDB");
            }
        }

		public static string HistoryLoaderLogsPath
		{
			get
			{
				// Reads the value under the per-user History Loader key, falling back to
				// HistoryLoaderDefaultLogsPath. The result always ends with a separator.
				return get_registry_directory(HistoryLoaderRegistry, "HistoryLoader_LogsDir",
					HistoryLoaderDefaultLogsPath);
			}
		}
    }
}
