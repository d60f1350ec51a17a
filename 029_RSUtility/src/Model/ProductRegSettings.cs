/*
 * Builds and manages the registry-backed settings for one product name. The constructor fills a
 * list of IRegItem entries, each tied to a value under the product's registry key, and subscribes
 * to their change notifications. Most entries are declared one by one in FillRegSettings. More
 * entries are then found by reading scanner data-feed subkeys from the registry. Categories groups
 * product and global items by CatType and picks a default selection. Apply, Cancel and
 * ToStringChange pass through to each product item, and an item's IsChanged notification is raised
 * again as this object's IsChanged. Folder and file paths are built from ProductPathInfo roots
 * plus the product name and are used as starting values for the directory entries.
 */
using Microsoft.Win32;
using RSUtility.Interfaces;
using RSUtility.Properties;
using BrineLia;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using ProductPathInfo;
using RSUtility.EnumsType;

namespace RSUtility.Model
{
    /// <summary>
    /// One instance per product name. It owns its own list of items and holds a reference to the
    /// shared GlobalRegs. GlobalRegs items are only read here, through RegAllItems and Categories;
    /// they are never applied, cancelled or subscribed to by this class.
    /// </summary>
    public class ProductRegSettings : Notify
    {
        /// <summary>
        /// Backing field for ProductName. Within this class only the constructor assigns it, so
        /// every path and key derived from it is fixed for the life of the instance.
        /// </summary>
        string _productName;
        /// <summary>
        /// Assigned once in the constructor. RegAllItems reads GlobalRegs.RegItems directly, so
        /// this must be non-null before RegAllItems or Categories is read.
        /// </summary>
        public IGlobalRegs GlobalRegs { get; private set; }
        /// <summary>
        /// Read by ProductRegistry, IsProduct64 and every path property, and all of them are
        /// evaluated while FillRegSettings runs. This is why the constructor assigns it before
        /// filling the list.
        /// </summary>
        public string ProductName
        {
            get { return _productName; }
            private set
            {
                _productName = value;
                // Uses the expression-based OnPropertyChanged from Notify. The notified name
                // therefore follows the property if it is renamed.
                OnPropertyChanged(() => ProductName);
            }
        }
        /// <summary>
        /// Joins App.RootRegistry and ProductName with no separator, so any separator must already
        /// end the root. For example, a root of "Software\X\" and a name of "P64" give
        /// "Software\X\P64". It is recomputed on each read, and each entry's key path is formatted
        /// from it.
        /// </summary>
        public string ProductRegistry { get { return string.Format("{0}{1}", App.RootRegistry, ProductName); } }
        /// <summary>
        /// Product Common ApplicationData Path
        /// </summary>
        public string ProductCommonApplicationDataPath => $@"{ProductPathInfo.ProductPathInfo.CommonApplicationDataPath}\{ProductPathInfo.ProductPathInfo.CompanyName}\{ProductName}";
        /// <summary>
        /// Product Local ApplicationData Path
        /// </summary>
        public string ProductLocalApplicationDataPath => $@"{ProductPathInfo.ProductPathInfo.LocalApplicationDataPath}\{ProductPathInfo.ProductPathInfo.CompanyName}\{ProductName}";

        /// <summary>
        /// Worked example: with CommonApplicationDataPath "C:\Data", CompanyName "Co" and
        /// ProductName "P", the common path is "C:\Data\Co\P" and this is
        /// "C:\Data\Co\P\Databases\". The trailing backslash lets the file-path properties below
        /// append a bare file name.
        /// </summary>
        public string DefaultDatabasePath => $@"{ProductCommonApplicationDataPath}\Databases\";
        /// <summary>
        /// The studies and OPT folders sit under the same common root and also end with a
        /// backslash. The directory entries pass them as folder paths with no file name.
        /// </summary>
        public string DefaultStudiesDataPath => $@"{ProductCommonApplicationDataPath}\StudyServer\";
        public string DefaultOPTDataPath => $@"{ProductCommonApplicationDataPath}\TradingCenter\";
        /// <summary>
        /// Unlike the three folders above, this one is built on the local application data root,
        /// not the common one.
        /// </summary>
        public string TSServerCachePath => $@"{ProductLocalApplicationDataPath}\Cache\";

        /// <summary>
        /// These four file paths append a bare name to DefaultDatabasePath and add no separator of
        /// their own. Continuing the example above, this gives
        /// "C:\Data\Co\P\Databases\FBPORTFOLIO.GDB".
        /// </summary>
        public string PortfolioGDBFilePath => $@"{DefaultDatabasePath}FBPORTFOLIO.GDB";
        public string CacheGDBFilePath => $@"{DefaultDatabasePath}TSCACHE.GDB";
        public string StorageGDBFilePath => $@"{DefaultDatabasePath}TSSTORAGE.GDB";
        /// <summary>
        /// Lives in the same Databases folder as the GDB files. The same file name is passed
        /// separately to its directory entry in FillRegSettings.
        /// </summary>
        public string DictionaryFilePath => $@"{DefaultDatabasePath}Dictionary.csv";

        /// <summary>
        /// A plain substring test, so any name containing "64" anywhere counts: both "P64" and
        /// "A64B" give true. A null ProductName throws NullReferenceException here, and
        /// FillRegSettings reads this for every entry.
        /// </summary>
        public bool IsProduct64 { get { return ProductName.Contains("64"); } }
        /// <summary>
        /// The product-only list, built once by the constructor. Apply, Cancel, IsChanged and
        /// ToStringChange all act on this list alone.
        /// </summary>
        List<IRegItem> _regItems { get; set; }
        /// <summary>
        /// Returns the list itself typed as IEnumerable, so callers see the same instances that
        /// Apply and Cancel act on.
        /// </summary>
        public IEnumerable<IRegItem> RegProductItems => _regItems;
        /// <summary>
        /// Union yields the product items first, then any global item not equal to one already
        /// yielded, using the items' own equality. It is evaluated lazily, so each enumeration
        /// reflects the current contents of both sources.
        /// </summary>
        public IEnumerable<IRegItem> RegAllItems { get { return _regItems.Union(GlobalRegs.RegItems); } }

        /// <summary>
        /// Cache of categories. It is created on the first Categories read and only ever grows.
        /// </summary>
        List<RegSettingsCategory> _categories { get; set; }
        public IEnumerable<RegSettingsCategory> Categories
        {
            // Each read rescans RegAllItems and appends a RegSettingsCategory for any CatType not
            // yet present, in first-seen order. Existing categories are never removed or rebuilt,
            // so repeated reads add no duplicates. Example: items with Trading, Other, Trading
            // give [Trading, Other]. A second read with the same items adds nothing.
            get
            {
                if (_categories == null)
                    _categories = new List<RegSettingsCategory>();
                // Distinct runs over CatType values only. Each new category gets this object and
                // its CatType, and RegSettingsCategory is left to find its own items.
                if (RegAllItems != null)
                    foreach (var catT in RegAllItems.Select(r => r.CatType).Distinct())
                        if (!_categories.Any(c => c.CatType == catT))
                            _categories.Add(new RegSettingsCategory(this, catT));
                // When nothing is selected, the first category is chosen, and its setter raises a
                // notification from inside this getter. With no items, FirstOrDefault gives null,
                // so the attempt repeats on the next read. A caller that sets null gets the first
                // category again on the next read.
                if (CategorySelected == null)
                    CategorySelected = _categories.FirstOrDefault();
                return _categories;
            }
        }
        /// <summary>
        /// Backing field for CategorySelected. It is left null until set by a caller or by the
        /// Categories getter.
        /// </summary>
        RegSettingsCategory _categorySelected;
        public RegSettingsCategory CategorySelected
        {
            get { return _categorySelected; }
            // Accepts any value without checking that it belongs to Categories. Every assignment
            // raises a notification, even when the value is unchanged.
            set
            {
                _categorySelected = value;
                OnPropertyChanged(() => CategorySelected);
            }
        }
        /// <summary>
        /// True as soon as any product item reports a change. It is false when the list is null,
        /// and global items are not consulted. The value is computed on each read; notifications
        /// for it come from RegItem_PropertyChanged.
        /// </summary>
        public bool IsChanged { get { return _regItems != null ? _regItems.Any(r => r.IsChanged) : false; } }
        #region 
        /// <summary>
        /// The order matters. GlobalRegs and ProductName are set first because FillRegSettings
        /// builds every key path, default path and IsProduct64 argument from ProductName. Handlers
        /// are attached only once the list is complete.
        /// </summary>
        public ProductRegSettings(IGlobalRegs globalRegs, string productName)
        {
            GlobalRegs = globalRegs;
            ProductName = productName;

            // Besides creating the declared entries, this call reads the registry to find scanner
            // entries, so construction touches the registry.
            _regItems = FillRegSettings();

            // Only items in the list at this point are wired. Each item's handler holds a
            // reference back to this object, and nothing here detaches it.
            foreach (var i in _regItems)
                i.PropertyChanged += RegItem_PropertyChanged;
        }
        /// <summary>
        /// Returns a new list: the declared entries first, then any scanner entries found in the
        /// registry. This order is the order in which Apply, Cancel and ToStringChange visit items,
        /// and in which Categories first meets the product CatTypes.
        /// </summary>
        List<IRegItem> FillRegSettings()
        {
            var ret = new List<IRegItem>();
            // Each call passes, in the same order, a text, a CategotyType, a RegistryValueKind, a
            // key path formatted from ProductRegistry, a value name, a Resources entry, a typed
            // value, IsProduct64 and a bool. The arguments after that depend on the item class;
            // RegItemBool entries end with two strings.
            ret.Add(new RegItemBool("Коммисия для спец-ордеров",
                CategotyType.Trading,
                RegistryValueKind.DWord,
                string.Format(@"{0}\StrategyProp", ProductRegistry),
                "UseCommissionForSpecOrders",
                Resources.MC_12423,
                false,
                IsProduct64,
                false
                , "True"
                , "False"
                ));
            // Shares its key \StrategyProp and Resources.MC_12423 with the previous entry. Only
            // the value name UseSlippageForAllTypes tells the two apart.
            ret.Add(new RegItemBool("Слипадж для спец-ордеров",
                CategotyType.Trading,
                RegistryValueKind.DWord,
                string.Format(@"{0}\StrategyProp", ProductRegistry),
                "UseSlippageForAllTypes",
                Resources.MC_12423,
                false,
                IsProduct64,
                false
                , "True"
                , "False"
                ));
            // Uses the \Storage key under the product root and belongs to CategotyType.Other, not
            // Trading.
            ret.Add(new RegItemBool("Убрать файловый кеш",
                            CategotyType.Other,
                            RegistryValueKind.DWord,
                            string.Format(@"{0}\Storage", ProductRegistry),
                            "UseFileCache",
                            Resources.MC_12687,
                            false,
                            IsProduct64,
                            false
                , "True"
                , "False"
                            ));
            // Six RegItemText entries share this text, the key ending Yahoo\v1 and
            // Resources.MC_18412. They differ only in value name and in the text value, each
            // starting "chart/result/". A further field would follow the same shape.
            ret.Add(new RegItemText("FreeQuotes/Yahoo",
                            CategotyType.Datafeeds,
                            RegistryValueKind.String,
                            string.Format(@"{0}\Datafeeds\FreeDataFeed\Yahoo\v1", ProductRegistry),
                "Volume",
                            Resources.MC_18412,
                            "chart/result/../indicators/quote/../volume"
                            , IsProduct64,
                            false
                            ));
            ret.Add(new RegItemText("FreeQuotes/Yahoo",
                            CategotyType.Datafeeds,
                            RegistryValueKind.String,
                            string.Format(@"{0}\Datafeeds\FreeDataFeed\Yahoo\v1", ProductRegistry),
                "Open",
                            Resources.MC_18412,
                            "chart/result/../indicators/quote/../open"
                            , IsProduct64,
                            false
                            ));
            // Same shape as its neighbours; only the line layout differs, with the value name and
            // Resources entry on one line.
            ret.Add(new RegItemText("FreeQuotes/Yahoo",
                            CategotyType.Datafeeds,
                            RegistryValueKind.String,
                            string.Format(@"{0}\Datafeeds\FreeDataFeed\Yahoo\v1", ProductRegistry),
                "High", Resources.MC_18412,
                            "chart/result/../indicators/quote/../high"
                            , IsProduct64,
                            false
                            ));
            ret.Add(new RegItemText("FreeQuotes/Yahoo",
                            CategotyType.Datafeeds,
                            RegistryValueKind.String,
                            string.Format(@"{0}\Datafeeds\FreeDataFeed\Yahoo\v1", ProductRegistry),
                "Low",
                            Resources.MC_18412,
                            "chart/result/../indicators/quote/../Low"
                            , IsProduct64,
                            false
                            ));
            ret.Add(new RegItemText("FreeQuotes/Yahoo",
                            CategotyType.Datafeeds,
                            RegistryValueKind.String,
                            string.Format(@"{0}\Datafeeds\FreeDataFeed\Yahoo\v1", ProductRegistry),
                "Close",
                            Resources.MC_18412,
                            "chart/result/../indicators/quote/../Close"
                            , IsProduct64,
                            false
                            ));
            // Its text value is shorter than the other five and does not pass through
            // indicators/quote.
            ret.Add(new RegItemText("FreeQuotes/Yahoo",
                            CategotyType.Datafeeds,
                            RegistryValueKind.String,
                            string.Format(@"{0}\Datafeeds\FreeDataFeed\Yahoo\v1", ProductRegistry),
                "TimeStamp",
                            Resources.MC_18412,
                            "chart/result/../timestamp"
                            , IsProduct64,
                            false
                            ));
            // A RegItemBool with RegistryValueKind.String whose two trailing strings are "1" and
            // "0", not "True" and "False". That pair is chosen per entry, so check it before
            // copying a neighbouring entry.
            ret.Add(new RegItemBool("OANDA",
                CategotyType.Datafeeds,
                RegistryValueKind.String,
                string.Format(@"{0}\Datafeeds\tsODADataFeed", ProductRegistry),
                "MultiProfiles",
                Resources.MC_18309,
                false,
                IsProduct64,
                false, "1", "0"));
            // The value name SplitSeriesType is used again further down, but under the
            // ...\MCGlobalState\ReloadType key. The two are therefore separate registry values.
            ret.Add(new RegItemBool("WFO",
                            CategotyType.Other,
                            RegistryValueKind.DWord,
                            string.Format(@"{0}\WFO", ProductRegistry),
                            "SplitSeriesType",
                            Resources.MC_13557,
                            false,
                            IsProduct64,
                            false, "True", "False"));
            // A RegItemInt ends with two integers, here 0 and Int32.MaxValue. Integer entries use
            // both DWord and String kinds in this list, so the kind is not implied by the item
            // class.
            ret.Add(new RegItemInt("Таймаут для закрытия баров",
                            CategotyType.Other,
                            RegistryValueKind.DWord,
                            string.Format(@"{0}\Shaper", ProductRegistry),
                            "CloseBarTimeout",
                            Resources.MC_2080,
                            300,
                            IsProduct64,
                            false,
                            0, Int32.MaxValue));
            // This entry and the next share a text and Resources.MC_4656 but write to different
            // keys: \DiskSpaceMonitor and \Timeout.
            ret.Add(new RegItemInt("Нехватка места на диске",
                CategotyType.Other,
                RegistryValueKind.DWord,
                string.Format(@"{0}\DiskSpaceMonitor", ProductRegistry),
                "FreeSpaceThreshold",
                Resources.MC_4656,
                50,
                IsProduct64,
                false,
                0, Int32.MaxValue));
            ret.Add(new RegItemInt("Нехватка места на диске",
                CategotyType.Other,
                RegistryValueKind.DWord,
                string.Format(@"{0}\Timeout", ProductRegistry),
                "Timeout",
                Resources.MC_4656,
                300,
                IsProduct64,
                false,
                0, Int32.MaxValue));

            // Uses RegistryValueKind.String with an integer item. Its trailing pair, 0 and 32767,
            // is narrower than the Int32.MaxValue used by many integer entries.
            ret.Add(new RegItemInt("AutoTrading",
                CategotyType.Trading,
                RegistryValueKind.String,
                string.Format(@"{0}\TraderServer", ProductRegistry),
                "AT_MaxRejectsLimit",
                Resources.MC_15957,
                100,
                IsProduct64,
                false,
                0, 32767));
            // A RegItemDirectory receives the full default file path, then IsProduct64, the bare
            // file name and true. This entry and the Dictionary.csv one share the
            // \Databases\Portfolio key and differ by value name: Path and DictionaryPath.
            ret.Add(new RegItemDirectory("Путь к Portfolio.gdb",
                             CategotyType.Other,
                             RegistryValueKind.String,
                             string.Format(@"{0}\Databases\Portfolio", ProductRegistry),
                             "Path",
                             Resources.MC_10330,
                             PortfolioGDBFilePath,
                             IsProduct64,
                             "FBPORTFOLIO.GDB", 
                                        true
                             ));
            // TSCache and TSStorage share the \Databases\Storage key, with value names CachePath
            // and Path. Path is also used under \Databases\Portfolio, but that is a different key.
            ret.Add(new RegItemDirectory("Путь к TSCache.gdb",
                             CategotyType.Other,
                             RegistryValueKind.String,
                             string.Format(@"{0}\Databases\Storage", ProductRegistry),
                             "CachePath",
                             Resources.MC_10330
             , CacheGDBFilePath,
                             IsProduct64,
             "TSCACHE.GDB" , 
                        true
                             ));
            ret.Add(new RegItemDirectory("Путь к TSStorage.gdb",
                             CategotyType.Other,
                             RegistryValueKind.String,
                             string.Format(@"{0}\Databases\Storage", ProductRegistry),
                             "Path",
                             Resources.MC_10330
             , StorageGDBFilePath,
                             IsProduct64,
 "TSSTORAGE.GDB"  , 
                        true
                             ));
            ret.Add(new RegItemDirectory("Путь к Dictionary.csv",
                             CategotyType.Other,
                             RegistryValueKind.String,
                             string.Format(@"{0}\Databases\Portfolio", ProductRegistry),
                             "DictionaryPath",
                             Resources.MC_10330
             , DictionaryFilePath,
                             IsProduct64,
                          "Dictionary.csv", 
                        true
                             ));
            // string.Format("{0}", ProductRegistry) yields ProductRegistry unchanged, so these
            // three values sit directly in the product key. Each passes a folder path ending with
            // a backslash and null where the file entries pass a file name.
            ret.Add(new RegItemDirectory("Путь к техникам",
                             CategotyType.Other,
                             RegistryValueKind.String,
                             string.Format(@"{0}", ProductRegistry),
                             "StudiesPath",
                             Resources.MC_10330
             , DefaultStudiesDataPath,
                             IsProduct64,
             null , 
                        true
                             ));
            ret.Add(new RegItemDirectory("Путь к логам TradingCenter",
                             CategotyType.Other,
                             RegistryValueKind.String,
                             string.Format(@"{0}", ProductRegistry),
                             "TradingCenterLogsPath",
                             Resources.MC_10330
             , DefaultOPTDataPath,
                             IsProduct64,
           null , 
                        true
                             ));
            ret.Add(new RegItemDirectory("Путь к кешу tsServer",
                             CategotyType.Other,
                             RegistryValueKind.String,
                             string.Format(@"{0}", ProductRegistry),
                             "TSServerCachePath",
                             Resources.MC_10330
             , TSServerCachePath,
                             IsProduct64,
           null , 
                        true
                             ));

            // Two entries share this text and the \TraderServer key and are told apart by
            // EmulateStop and EmulateStopLimit.
            ret.Add(new RegItemBool("AT & MT Эмуляция",
                CategotyType.Trading,
                RegistryValueKind.DWord,
                string.Format(@"{0}\TraderServer", ProductRegistry),
                "EmulateStop",
                Resources.MC_11972,
                false,
                IsProduct64,
                false
                , "True"
                , "False"
                ));
            ret.Add(new RegItemBool("AT & MT Эмуляция",
                CategotyType.Trading,
                RegistryValueKind.DWord,
                string.Format(@"{0}\TraderServer", ProductRegistry),
                "EmulateStopLimit",
                Resources.MC_11972,
                false,
                IsProduct64,
                false
                , "True"
                , "False"
                ));
            // A bool entry stored with RegistryValueKind.String under \Datafeeds, with the
            // "True"/"False" pair.
            ret.Add(new RegItemBool("Визуализировать символа поставщика MCFXPrivate в QuoteManager",
                                        CategotyType.Datafeeds,
                                        RegistryValueKind.String,
                                        string.Format(@"{0}\Datafeeds", ProductRegistry),
                                        "Show_PrivateMCFX",
                                        Resources.MC_12948,
                                        false,
                                        IsProduct64, false
                , "True"
                , "False"
 ));
            // This entry and the next share the \MC\MCCharting key with String kind, but pass
            // different typed values: false here and true for IsPnLCalculateByBrokerOPP.
            ret.Add(new RegItemBool("Номера тика в Chart-hint",
                CategotyType.Other,
                RegistryValueKind.String,
                string.Format(@"{0}\MC\MCCharting", ProductRegistry),
                "Tick Id",
                Resources.MC_7398,
                false,
                IsProduct64,
                false, "True", "False"));
            ret.Add(new RegItemBool("Расчет Open PnL в % и pips в панели TFC",
                CategotyType.Other,
                RegistryValueKind.String,
                string.Format(@"{0}\MC\MCCharting", ProductRegistry),
                "IsPnLCalculateByBrokerOPP",
                Resources.MC_6166,
                true,
                IsProduct64,
                false, "True", "False"));

            // Three entries share the key ending TTLoggingOn and use "Yes"/"No" as their trailing
            // pair. QuickFixLog gets true, while logfills and pricevalueslogging get false.
            ret.Add(new RegItemBool("ТТ - логи",
                CategotyType.Logs,
                RegistryValueKind.String,
                string.Format(@"{0}\TraderServer\Systems\TTAutoTradingSystem\TTLoggingOn", ProductRegistry),
                "QuickFixLog",
                Resources.MC_13227_MC_10311,
                true,
                IsProduct64,
                false, "Yes", "No"));
            ret.Add(new RegItemBool("ТТ - логи",
                CategotyType.Logs,
                RegistryValueKind.String,
                string.Format(@"{0}\TraderServer\Systems\TTAutoTradingSystem\TTLoggingOn", ProductRegistry),
                "logfills",
                Resources.MC_13227_MC_10311,
                false,
                IsProduct64,
                false, "Yes", "No"));
            ret.Add(new RegItemBool("ТТ - логи",
                CategotyType.Logs,
                RegistryValueKind.String,
                string.Format(@"{0}\TraderServer\Systems\TTAutoTradingSystem\TTLoggingOn", ProductRegistry),
                "pricevalueslogging",
                Resources.MC_13227_MC_10311,
                false
                , IsProduct64, false, "Yes", "No"));

            // A bool and an int share the MouseScrollParams key and Resources.MC_11861, with value
            // names progressive and percent_count.
            ret.Add(new RegItemBool("Скорость прокрутки чарта - прогрессивная шкала или линейная",
                CategotyType.Other,
                RegistryValueKind.String,
                string.Format(@"{0}\MainForm\MC\MCCharting\ChartManager\MouseScrollParams", ProductRegistry),
                "progressive",
                Resources.MC_11861,
                false
                , IsProduct64, false, "True", "False"
                ));
            // The trailing pair 0 and 100 fits the percentage in its text. The typed value 50 lies
            // inside it.
            ret.Add(new RegItemInt("Скорость прокрутки чарта %",
                CategotyType.Other,
                RegistryValueKind.String,
                string.Format(@"{0}\MainForm\MC\MCCharting\ChartManager\MouseScrollParams", ProductRegistry),
                "percent_count",
                Resources.MC_11861
                , 50,
                IsProduct64,
                false,
                0, 100));
            // Stored as String under \Shaper, unlike the DWord Shaper entries further down.
            ret.Add(new RegItemInt("Число разбиений тиков для тиковых резолюций",
                CategotyType.Other,
                RegistryValueKind.String,
                string.Format(@"{0}\Shaper", ProductRegistry),
                "TickBreakCount",
                Resources.MC_3400,
                15,
                IsProduct64,
                false,
                0, Int32.MaxValue));
            // Uses Resources.CUSTOMERSUPPORT_1562 rather than an MC_ entry, and a key ending
            // \LoggingLevel.
            ret.Add(new RegItemInt("Уровени логирования PATS",
                            CategotyType.Logs,
                            RegistryValueKind.DWord,
                            string.Format(@"{0}\TraderServer\Systems\PATsATSystem\LoggingLevel", ProductRegistry),
                            "PatsLoggingLevel",
                Resources.CUSTOMERSUPPORT_1562,
                            13,
                            IsProduct64,
                            false,
                            0, Int32.MaxValue));
            ret.Add(new RegItemBool("Механизм конвертации валют при бэктесте - False старый режим",
                CategotyType.Other,
                RegistryValueKind.String,
                string.Format(@"{0}\StrategyProp", ProductRegistry),
                "CalcProfitInSymbolCurrency",
                Resources.MC_13948,
                true,
                IsProduct64,
                false, "True", "False"));
            // The text contains escaped quotes. The value name "MC-13118" is used exactly as the
            // registry expects it, hyphen included.
            ret.Add(new RegItemBool("QuoteManager: В диалоге Data Sources показывать кнопи \"Clone\", \"Delete\" и \"Edit\"",
                CategotyType.Other,
                RegistryValueKind.DWord,
                string.Format(@"{0}\QuoteManager", ProductRegistry),
                "MC-13118",
                Resources.MC_13118_MC_20106,
                false,
                IsProduct64,
                false, "True", "False"));
            // Six entries share this text, the \MemoryMonitor key and one Resources entry. The
            // three named after executables get 1500 with 0 to Int32.MaxValue. PhysicalMemory and
            // the two ...LimitPcnt values get 90 with 0 to 100.
            ret.Add(new RegItemInt("Критичекий уровень использования ресурсов",
                CategotyType.Other,
                RegistryValueKind.DWord,
                string.Format(@"{0}\MemoryMonitor", ProductRegistry),
                "BraraVex.exe",
                Resources.MC_4657_MC_12755_MC_19532,
                1500,
                IsProduct64,
                false,
                0, Int32.MaxValue));
            ret.Add(new RegItemInt("Критичекий уровень использования ресурсов",
                CategotyType.Other,
                RegistryValueKind.DWord,
                string.Format(@"{0}\MemoryMonitor", ProductRegistry),
                "tsServer.exe",
                Resources.MC_4657_MC_12755_MC_19532,
                1500,
                IsProduct64,
                false,
                0, Int32.MaxValue));
            ret.Add(new RegItemInt("Критичекий уровень использования ресурсов",
                CategotyType.Other,
                RegistryValueKind.DWord,
                string.Format(@"{0}\MemoryMonitor", ProductRegistry),
                "MCPortfolio.exe",
                Resources.MC_4657_MC_12755_MC_19532,
                1500,
                IsProduct64,
                false,
                0, Int32.MaxValue));
            ret.Add(new RegItemInt("Критичекий уровень использования ресурсов",
                CategotyType.Other,
                RegistryValueKind.DWord,
                string.Format(@"{0}\MemoryMonitor", ProductRegistry),
                "PhysicalMemory",
                Resources.MC_4657_MC_12755_MC_19532,
                90,
                IsProduct64,
                false,
                0, 100));
            ret.Add(new RegItemInt("Критичекий уровень использования ресурсов",
                CategotyType.Other,
                RegistryValueKind.DWord,
                string.Format(@"{0}\MemoryMonitor", ProductRegistry),
                "ContainerGDIObjectsLimitPcnt",
                Resources.MC_4657_MC_12755_MC_19532,
                90,
                IsProduct64,
                false,
                0, 100));
            ret.Add(new RegItemInt("Критичекий уровень использования ресурсов",
                CategotyType.Other,
                RegistryValueKind.DWord,
                string.Format(@"{0}\MemoryMonitor", ProductRegistry),
                "ContainerUserObjectsLimitPcnt",
                Resources.MC_4657_MC_12755_MC_19532,
                90,
                IsProduct64,
                false,
                0, 100));
            // Shares the \MemoryMonitor key with the group above, but has its own text, Resources
            // entry and value 60.
            ret.Add(new RegItemInt("Ограничение уведомлений о нехватке памяти",
                CategotyType.Other,
                RegistryValueKind.DWord,
                string.Format(@"{0}\MemoryMonitor", ProductRegistry),
                "CheckTimeout",
                Resources.MC_13355,
                60,
                IsProduct64,
                false,
                0, Int32.MaxValue));
            // Reuses Resources.MC_13355 from the previous entry, although its key \Power Language
            // is different.
            ret.Add(new RegItemInt("PowerLanguage: Минимальное значение для таймера",
                            CategotyType.Other,
                            RegistryValueKind.String,
                            string.Format(@"{0}\Power Language", ProductRegistry),
                            "RecalcLastBarAfterMinStep",
                Resources.MC_13355,
                            100,
                            IsProduct64,
                            false,
                            0, Int32.MaxValue));

            // Written directly in the product key, like the directory entries that format
            // ProductRegistry alone.
            ret.Add(new RegItemBool("eMail алерты на локальный почтовый сервер",
                            CategotyType.Other,
                            RegistryValueKind.String,
                            string.Format(@"{0}", ProductRegistry),
                            "UseOldSMTPSender",
                            Resources.MC_14832,
                            false,
                            IsProduct64,
                            false, "True", "False"));
            // Under the FXCMTradingPlugin key, with a typed value of 50 and the usual 0 to
            // Int32.MaxValue pair.
            ret.Add(new RegItemInt("FXCM: Максимальная частота обновления OpenPL / мс",
                           CategotyType.Trading,
                           RegistryValueKind.DWord,
                           string.Format(@"{0}\TraderServer\Systems\FXCMTradingPlugin", ProductRegistry),
                           "MaxUpdateOpenPLRate",
                           Resources.MC_17200,
                           50,
                           IsProduct64,
                           false,
                           0, Int32.MaxValue));

            // Shares the value name SplitSeriesType with the WFO entry, but under the
            // ...\ReloadType key, and starts from true instead of false.
            ret.Add(new RegItemBool("Не релоадить связанные серии",
                            CategotyType.Other,
                            RegistryValueKind.DWord,
                            string.Format(@"{0}\MC\MCCharting\MCGlobalState\ReloadType", ProductRegistry),
                            "SplitSeriesType",
                                Resources.MC_5003_MC_4998,
                            true,
                            IsProduct64,
                            false, "True", "False"));
            // The Shaper group uses Resources.Shaper and DWord kind under the \Shaper key. Its
            // members are told apart only by value name.
            ret.Add(new RegItemInt("Shaper: Таймаут на закрытие баров",
                            CategotyType.Other,
                            RegistryValueKind.DWord,
                            string.Format(@"{0}\Shaper", ProductRegistry),
                            "CloseBarTimeout",
                            Resources.Shaper,
                            300,
                            IsProduct64,
                            false,
                            0, Int32.MaxValue));
            // The only entry here with a typed value in the millions, 5000000, still inside the 0
            // to int.MaxValue pair.
            ret.Add(new RegItemInt("Shaper: Макс. количество баров",
                CategotyType.Other,
                RegistryValueKind.DWord,
                string.Format(@"{0}\Shaper", ProductRegistry),
                "MaxBarsCount",
                Resources.Shaper,
                5000000,
                IsProduct64,
                false,
                0, int.MaxValue));
            ret.Add(new RegItemInt("Shaper: Макс. пачка баров межпроцесс",
                            CategotyType.Other,
                            RegistryValueKind.DWord,
                            string.Format(@"{0}\Shaper", ProductRegistry),
                            "MaxBarsToSendCount",
                            Resources.Shaper,
                            100000,
                            IsProduct64,
                            false,
                            0, Int32.MaxValue));
            // MaxDaysBack and the next entry's MaxDaysBackIntraday differ only in value name, text
            // and typed value: 3650 and 91.
            ret.Add(new RegItemInt("Shaper: Ограничения на отмотку DaysBack",
                            CategotyType.Other,
                            RegistryValueKind.DWord,
                            string.Format(@"{0}\Shaper", ProductRegistry),
                            "MaxDaysBack", 
                            Resources.Shaper,
                            3650,
                            IsProduct64,
                            false,
                            0, Int32.MaxValue));
            ret.Add(new RegItemInt("Shaper: Ограничения на отмотку BarsBack",
                            CategotyType.Other,
                            RegistryValueKind.DWord,
                            string.Format(@"{0}\Shaper", ProductRegistry),
                            "MaxDaysBackIntraday",
                            Resources.Shaper,
                            91,
                            IsProduct64,
                            false,
                            0, Int32.MaxValue));
            // A DWord bool under \StrategyProp with Resources.MC_14300_MC_4301 and a starting
            // value of true.
            ret.Add(new RegItemBool("Currency: Amount для спецордеров в валюте символа",
                CategotyType.Other,
                RegistryValueKind.DWord,
                string.Format(@"{0}\StrategyProp", ProductRegistry),
                "SpecOrdersAmountIsStrategyCurr",
                Resources.MC_14300_MC_4301,
                true,
                IsProduct64,
                false, "True", "False"));
            // RegItemTextArray receives a text value followed by the list of allowed texts, then
            // false. The value "Hardware" is one of the listed options.
            ret.Add(new RegItemTextArray("3DChart: Тип ускорения",
                            CategotyType.Other,
                            RegistryValueKind.String,
                            string.Format(@"{0}\Optimization Result Window\Chart3D", ProductRegistry),
                            "TypeOfAccelerationDX",
                Resources.MC_18869,
                            "Hardware",
                            IsProduct64,
                            new string[] { "Hardware", "Software" },
                            false
                            ));
            // The value "9" is one of the options { "9", "11" }. This entry shares its key with
            // the previous one.
            ret.Add(new RegItemTextArray("3DChart: Версия DirectX",
                            CategotyType.Other,
                            RegistryValueKind.String,
                            string.Format(@"{0}\Optimization Result Window\Chart3D", ProductRegistry),
                            "TypeOfDirectXVersion",
                Resources.MC_18869,
                            "9",
                            IsProduct64,
                            new string[] { "9", "11" },
                            false
                            ));
            // Under the \AutoTrading key, which is separate from the \TraderServer key that other
            // trading entries use.
            ret.Add(new RegItemInt("Период отправки сообщений по чарту в TradingServer",
                CategotyType.Trading,
                RegistryValueKind.DWord,
                string.Format(@"{0}\AutoTrading", ProductRegistry),
                "ATChanelPeriod",
                Resources.MC_19081,
                10,
                IsProduct64,
                false,
                0, int.MaxValue
                ));
            // An integer stored as String under the FootPrintStyle key.
            ret.Add(new RegItemInt("Не строить чарт при нулевых уровнях в данных больше N",
                            CategotyType.Other,
                            RegistryValueKind.String,
                            string.Format(@"{0}\MC\MCCharting\ChartManager\FootPrintStyle", ProductRegistry),
                            "ZeroPriceLevelsTreshold",
                Resources.MC_19233,
                            100,
                            IsProduct64,
                            false,
                            0, Int32.MaxValue));
            // RegItemDouble is given integer literals: 10 as its value, and 0 and 1000 after the
            // bool.
            ret.Add(new RegItemDouble("Минимально допустимое Bar Spacing/Pixels",
               CategotyType.Other,
               RegistryValueKind.String,
               string.Format(@"{0}\MC\MCCharting\ChartManager\BarSpacing", ProductRegistry),
               "MinValueDenominator",
Resources.MC_19101,
10,
               IsProduct64,
               false,
               0, 1000
               ));
            // The value name "TradigServerBussy" is kept exactly as written, since it must match
            // the registry value name.
            ret.Add(new RegItemBool("Вернуть System call failed при получении профилей",
                CategotyType.Other,
                RegistryValueKind.DWord,
                string.Format(@"{0}", ProductRegistry),
                "TradigServerBussy",
                Resources.MC_19682,
                false,
                IsProduct64,
                false
                , "True"
                , "False"
                ));
            // Under \ATCenterServer with a typed value of 1000. The text and value name both refer
            // to waiting after ClosePosition.
            ret.Add(new RegItemInt("MT: Ожидание закрытия позиции после ClosePosition / мс",
                CategotyType.Trading,
                RegistryValueKind.DWord,
                string.Format(@"{0}\ATCenterServer", ProductRegistry),
                "WaitClosePosition",
                Resources.MC_20047,
                1000,
                IsProduct64,
                false,
                0, int.MaxValue
                ));
            // One of the CategotyType.Alerts entries, stored as String under
            // \TraderServer\GlobalMessenger.
            ret.Add(new RegItemBool("Торговые алерты",
                CategotyType.Alerts,
                RegistryValueKind.String,
                string.Format(@"{0}\TraderServer\GlobalMessenger", ProductRegistry),
                "ShowAlerts",
                Resources.MC_7219,
                false,
                IsProduct64
                , false
                , "True"
                , "False"
                ));
            // This bool and the color entry below share the \Preferences key and
            // Resources.MC_4862.
            ret.Add(new RegItemBool("Инверсия цветов при печати чарта",
                            CategotyType.Other,
                            RegistryValueKind.DWord,
                            string.Format(@"{0}\Preferences", ProductRegistry),
                            "AutoInvertChartWhenPrinting",
                Resources.MC_4862,
                            false,
                            IsProduct64
                , false
                , "True"
                , "False"
                ));
            // The default color is built by ColorHelper.IntToMediaColor from 0x404040 with
            // AlphaType.Alpha0 and ARGBScheme.RGBA. The same scheme and alpha type are passed to
            // the item, so the two calls are kept in step.
            ret.Add(new RegItemColor("Инверсия цветов при печати чарта",
                            CategotyType.Other,
                            RegistryValueKind.DWord,
                            string.Format(@"{0}\Preferences", ProductRegistry),
                            "AutoInvertColorThreshold",
                Resources.MC_4862,
                            ColorHelper.IntToMediaColor(0x404040, AlphaType.Alpha0, ARGBScheme.RGBA),
                            IsProduct64
                , false,
               ARGBScheme.RGBA,
               AlphaType.Alpha0
                            ));
            // Its typed value is 0, which is also the lower number of its pair.
            ret.Add(new RegItemInt("MT: Частота обновления данных в окне OPT",
                CategotyType.Trading,
                RegistryValueKind.DWord,
                string.Format(@"{0}\ATOPT", ProductRegistry),
                "RefreshRate",
                Resources.MC_20245_MC_20877,
                0,
                IsProduct64,
                false,
                0, int.MaxValue
                ));
            // Waits up to 60000 by default. It shares the \TraderServer key with the three entries
            // after it.
            ret.Add(new RegItemInt("АТ: Время в мс. ожидания статуса по ордеру",
                CategotyType.Trading,
                RegistryValueKind.DWord,
                string.Format(@"{0}\TraderServer", ProductRegistry),
                "AT_WaitOrdersTimeOut",
                Resources.MC_10128,
                60000,
                IsProduct64,
                false,
                0, int.MaxValue
                ));
            // These three \TraderServer entries each have their own Resources entry, named with
            // the MC_20062 prefix plus the value name.
            ret.Add(new RegItemInt("AT&MT: Показ алерта если статус гуляет больше / мс ",
                CategotyType.Trading,
                RegistryValueKind.DWord,
                string.Format(@"{0}\TraderServer", ProductRegistry),
                "OrderStatusDelayWarning",
                Resources.MC_20062_OrderStatusDelayWarning,
                30000,
                IsProduct64,
                false,
                0, int.MaxValue
                ));
            ret.Add(new RegItemInt("AT&MT: Показ алерта если операция размещения больше / мс ",
                CategotyType.Trading,
                RegistryValueKind.DWord,
                string.Format(@"{0}\TraderServer", ProductRegistry),
                "PlaceTimeOut",
                Resources.MC_20062_PlaceTimeOut,
                1500,
                IsProduct64,
                false,
                0, int.MaxValue
                ));
            ret.Add(new RegItemInt("AT&MT: Показ алерта если операция модификации или отмены больше / мс ",
                CategotyType.Trading,
                RegistryValueKind.DWord,
                string.Format(@"{0}\TraderServer", ProductRegistry),
                "ModifyCancelTimeOut",
                Resources.MC_20062_ModifyCancelTimeOut,
                2000,
                IsProduct64,
                false,
                0, int.MaxValue
                ));
            // A String bool under \Datafeeds\tsRTDataFeed with value name LogFile, grouped under
            // CategotyType.Logs.
            ret.Add(new RegItemBool("Сохранять логи Rithmic RAPI на диске в логах на уровне папки с номером версии",
                CategotyType.Logs,
                RegistryValueKind.String,
                string.Format(@"{0}\Datafeeds\tsRTDataFeed", ProductRegistry),
                "LogFile",
                Resources.LogFile_Rithmic_RAPI,
                false,
                IsProduct64,
                false, "True", "False"));
            // Under \Datafeeds\Poloniex with a starting value of true.
            ret.Add(new RegItemBool("Crypto: Poloniex, использовать инвертированные имена символов",
                CategotyType.Datafeeds,
                RegistryValueKind.String,
                string.Format(@"{0}\Datafeeds\Poloniex", ProductRegistry),
                "SymbolsInvert",
                Resources.MC_20381,
                true,
                IsProduct64,
                false, "True", "False"));
            // Stored as String under the \MC key with a starting value of true.
            ret.Add(new RegItemBool("AT: Показ соглашения об ответственности при старте",
                CategotyType.Trading,
                RegistryValueKind.String,
                string.Format(@"{0}\MC", ProductRegistry),
                "NeedConfirmSwitchAT",
                Resources.MC_14125,
                true,
                IsProduct64,
                false, "True", "False"
                ));
            // A datafeed entry that nevertheless lives under the \Shaper key, with a typed value
            // of 0.
            ret.Add(new RegItemInt("Таймаут для определения аккаунта с задержкой данных ",
                CategotyType.Datafeeds,
                RegistryValueKind.DWord,
                string.Format(@"{0}\Shaper", ProductRegistry),
                "DelayDetectTimeout",
                Resources.MC_18877,
                0,
                IsProduct64,
                false,
                0, int.MaxValue
                ));
            // This entry and the next share \ATCenterServer and Resources.MC_20765 and are told
            // apart by LogLoadedOrders and LogPositionHistory.
            ret.Add(new RegItemBool("ОПТ: Логирование вкладки Orders",
                CategotyType.Logs,
                RegistryValueKind.DWord,
                string.Format(@"{0}\ATCenterServer", ProductRegistry),
                "LogLoadedOrders",
                Resources.MC_20765,
                false,
                IsProduct64,
                false,
                "True", "False"));
            ret.Add(new RegItemBool("ОПТ: Логирование вкладки PositionsHistory",
                CategotyType.Logs,
                RegistryValueKind.DWord,
                string.Format(@"{0}\ATCenterServer", ProductRegistry),
                "LogPositionHistory",
                Resources.MC_20765,
                false,
                IsProduct64,
                false,
                "True", "False"));
            // The only declared entry whose lower number is not 0; it passes 2 and int.MaxValue.
            ret.Add(new RegItemInt("ORW: 2D - макс. кол-во линий в режиме \"Single Function with Variable Inputs\"",
                CategotyType.Other,
                RegistryValueKind.DWord,
                string.Format(@"{0}\Optimization Result Window\Chart2D", ProductRegistry),
                "SingleFuncMaxCountView",
                Resources.MC_21343,
                50,
                IsProduct64,
                false,
                2, int.MaxValue
                ));
            // Six Diagnostics entries share the \MC\Diagnostics key and String kind. The four
            // ...Timeout_ms values pass 0 to 3600000, while OPTMaxExecTime_ms and
            // OrderMaxTimeline_ms pass 0 to 60000.
            ret.Add(new RegItemInt("Diagnostics: Таймаут проверочных сообщений для OPT",
                CategotyType.Other,
                RegistryValueKind.String,
                string.Format(@"{0}\MC\Diagnostics", ProductRegistry),
                "OPTTimeout_ms",
                Resources.MC_21366_OPTTimeout_ms,
                5000,
                IsProduct64,
                false,
                0, 3600000
                ));
            ret.Add(new RegItemInt("Diagnostics: Максимально допустимое время от отправки до получения сообщения для OPT",
                CategotyType.Other,
                RegistryValueKind.String,
                string.Format(@"{0}\MC\Diagnostics", ProductRegistry),
                "OPTMaxExecTime_ms",
                Resources.MC_21366_OPTMaxExecTime_ms,
                1000,
                IsProduct64,
                false,
                0, 60000
                ));
            ret.Add(new RegItemInt("Diagnostics: Таймаут генерации тестовых ордеров для AT и MT",
                CategotyType.Other,
                RegistryValueKind.String,
                string.Format(@"{0}\MC\Diagnostics", ProductRegistry),
                "OrderGenerateTimeout_ms",
                Resources.MC_21366_OrderGenerateTimeout_ms,
                5000,
                IsProduct64,
                false,
                0, 3600000
                ));
            ret.Add(new RegItemInt("Diagnostics: Максимально допустимое время от отправки ордера до получения статуса для AT и MT",
                CategotyType.Other,
                RegistryValueKind.String,
                string.Format(@"{0}\MC\Diagnostics", ProductRegistry),
                "OrderMaxTimeline_ms",
                Resources.MC_21366_OrderMaxTimeline_ms,
                1000,
                IsProduct64,
                false,
                0, 60000
                ));
            ret.Add(new RegItemInt("Diagnostics: Таймаут проверки из PLEditor, не отвалился ли объект StudyServer",
                CategotyType.Other,
                RegistryValueKind.String,
                string.Format(@"{0}\MC\Diagnostics", ProductRegistry),
                "StudyServerTimeout_ms",
                Resources.MC_21366_StudyServerTimeout_ms,
                5000,
                IsProduct64,
                false,
                0, 3600000
                ));
            ret.Add(new RegItemInt("Diagnostics: Таймаут проверки UI контейнеров",
                CategotyType.Other,
                RegistryValueKind.String,
                string.Format(@"{0}\MC\Diagnostics", ProductRegistry),
                "UICheckerTimeout_ms",
                Resources.MC_21366_UICheckerTimeout_ms,
                5000,
                IsProduct64,
                false,
                0, 3600000
                ));
            // A RegItemText whose text value is the empty string literal, with nothing passed
            // after IsProduct64 and false.
            ret.Add(new RegItemText("AutoTrading: Не отправлять ордера на брокер при АТ на backfilled RT тиках",
                CategotyType.Trading,
                RegistryValueKind.String,
                string.Format(@"{0}\StrategyProp", ProductRegistry)
                            , "ForceRTHistoryTickOrderSending"
                            , Resources.MC_12430
                            , ""
                            , IsProduct64
                            , false
                            ));

            // Passes ProductRegistry directly, which names the same key as the
            // string.Format("{0}", ...) entries above.
            ret.Add(new RegItemBool("Показ/Отключение алертов при построении Custom Futures",
                CategotyType.Alerts,
                RegistryValueKind.DWord,
                ProductRegistry,
                "SHOW_CF_WARNING",
                Resources.MC_9911,
                true,
                IsProduct64,
                false
                , "True"
                , "False"
                ));

            // OrderEmulator logging lives under \TraderServer rather than a dedicated key.
            ret.Add(new RegItemBool("OrderEmulator: Логирование ордеров в реалтайме",
                CategotyType.Logs,
                RegistryValueKind.DWord,
                string.Format(@"{0}\TraderServer", ProductRegistry),
                "LogRTInOrderEmulator",
                Resources.MC_22078,
                false,
                IsProduct64,
                false
                , "True"
                , "False"
                ));

            ret.Add(new RegItemBool("AT: Выключать при выходе из режима гибернации",
                CategotyType.Trading,
                RegistryValueKind.DWord,
                string.Format(@"{0}\TraderServer", ProductRegistry),
                "StopATAfterHibernate",
                Resources.MC_20845,
                true,
                IsProduct64,
                false, "True", "False"
                ));
            // Has the deepest static key here, ...\DOM\MainPanel\PositionPanel, and a starting
            // value of false.
            ret.Add(new RegItemBool("DOM: Скрытие кнопки Reverse",
                CategotyType.Other,
                RegistryValueKind.DWord,
                string.Format(@"{0}\DOM\MainPanel\PositionPanel", ProductRegistry),
                "HideReverseButton",
                Resources.MC_25030,
                false,
                IsProduct64,
                false, "True", "False"
                ));

            // Starts the registry scan. The empty array is filled through ref by RegHelpers with
            // the subkey names found under the DataFeeds path below.
            var scannerRegSubPaths = new string[] { };
            var scannerRegSubPath = string.Format(@"{0}\MainForm\Scanner\HistoryScanner\ScannerManager\RTTransactions\DataFeeds", ProductRegistry);
            // The rest of the scan runs only when the call reports success and leaves a non-empty
            // array. Otherwise the list holds only the declared entries.
            var regRes = RegHelpers.ReadRegistryKeysBySubPath(scannerRegSubPath, "", ref scannerRegSubPaths);
            if ((regRes) && (scannerRegSubPaths != null) && (scannerRegSubPaths.Any()))
            {
                foreach (var item in scannerRegSubPaths)
                {
                    // These locals are declared inside the loop, so each subkey starts with an
                    // empty feed name and name list, and the previous subkey's values cannot leak
                    // into it.
                    var dataFeedName = "";
                    var scannerProfileRegSubPaths = new string[] { };
                    var scannerProfileRegSubPath = $@"{scannerRegSubPath}\{item}";
                    // Reads the string named "First" in the current subkey. If the read fails or
                    // the text is blank, the whole subkey is skipped.
                    regRes = RegHelpers.ReadRegistryString(scannerProfileRegSubPath, "", "First", ref dataFeedName);
                    if ((!regRes) || (String.IsNullOrWhiteSpace(dataFeedName))) continue;

                    // The candidate settings sit under the "Second" subkey. The names found there
                    // decide which items are created.
                    var scannerTransactionRegSubPath = $@"{scannerProfileRegSubPath}\Second";
                    regRes = RegHelpers.ReadRegistryNamesKeyBySubPath(scannerTransactionRegSubPath, "", ref scannerProfileRegSubPaths);
                    // Skips the subkey when the read fails or no names come back, so a feed
                    // without a Second subkey adds nothing.
                    if ((!regRes) || (scannerProfileRegSubPaths == null) || (!scannerProfileRegSubPaths.Any())) continue;
                    // Each of the five known names adds one item only when it is present, so a
                    // subkey adds between zero and five items. For example, subkey "1" with First
                    // "Feed" gives the text "1 - Feed". All of these items use
                    // CategotyType.SuperScanner, String kind and the Second path.
                    if (scannerProfileRegSubPaths.Contains("MaxWaitTimeForLoadHistoryInSeconds"))
                        ret.Add(new RegItemInt($"{item} - {dataFeedName}", CategotyType.SuperScanner, RegistryValueKind.String,
                                                                scannerTransactionRegSubPath,
                                                                "MaxWaitTimeForLoadHistoryInSeconds",
                                                                Resources.Superscanner,
                                                                0,
                                              IsProduct64, 
                                                                   false, 0, int.MaxValue
                                                            ));
                    // Same shape as the previous check, for MaxWaitTimeForLoadRealTimeInSeconds,
                    // with a starting value of 0.
                    if (scannerProfileRegSubPaths.Contains("MaxWaitTimeForLoadRealTimeInSeconds"))
                        ret.Add(new RegItemInt($"{item} - {dataFeedName}", CategotyType.SuperScanner, RegistryValueKind.String,
                                                                scannerTransactionRegSubPath,
                                                                "MaxWaitTimeForLoadRealTimeInSeconds",
                                                                Resources.Superscanner,
                                                                0,
                              IsProduct64, 
                                                                   false, 0, int.MaxValue
                                                            ));
                    // The scanner bools start from false with the "True"/"False" pair, like most
                    // declared bool entries.
                    if (scannerProfileRegSubPaths.Contains("PureHistoryOnly"))
                        ret.Add(new RegItemBool($"{item} - {dataFeedName}", CategotyType.SuperScanner, RegistryValueKind.String,
                                                                scannerTransactionRegSubPath,
                                                                "PureHistoryOnly",
                                                                Resources.Superscanner,
                                                                false,
                            IsProduct64,
                          false, "True", "False"
                                                            ));
                    // RTConnectionsLimit starts at 0 with the same 0 to int.MaxValue pair as the
                    // other scanner integers.
                    if (scannerProfileRegSubPaths.Contains("RTConnectionsLimit"))
                        ret.Add(new RegItemInt($"{item} - {dataFeedName}", CategotyType.SuperScanner, RegistryValueKind.String,
                                                                scannerTransactionRegSubPath,
                                                                "RTConnectionsLimit",
                                                                Resources.Superscanner,
                                                                0,
                            IsProduct64,
                          false, 0, int.MaxValue
                                                            ));
                    if (scannerProfileRegSubPaths.Contains("SupportStatusLine"))
                        ret.Add(new RegItemBool($"{item} - {dataFeedName}", CategotyType.SuperScanner, RegistryValueKind.String,
                                                                scannerTransactionRegSubPath,
                                                                "SupportStatusLine",
                                                                Resources.Superscanner,
                                                                false,
                            IsProduct64,
                         false, "True", "False"
                                                            ));
                }
            }

            // Returned to the constructor, which stores it in _regItems and wires each item's
            // PropertyChanged.
            return ret;
        }
        #endregion        
        #region public
        /// <summary>
        /// Calls Apply on each product item in list order. If an item throws, the loop stops and
        /// later items are not applied. GlobalRegs items are not applied here.
        /// </summary>
        public void Apply()
        {
            foreach (var rs in _regItems)
                rs.Apply();
        }
        /// <summary>
        /// Mirrors Apply, calling Cancel on each product item in the same order and leaving
        /// GlobalRegs items untouched.
        /// </summary>
        public void Cancel()
        {
            foreach (var rs in _regItems)
                rs.Cancel();
        }
        public String ToStringChange()
        {
            // ToArray takes a snapshot, so the changed set cannot shift between the emptiness
            // check and the loop.
            var items = _regItems.Where(i => i.IsChanged).ToArray();
            // With no changes the result is the empty string, which lets a caller skip this
            // product entirely.
            if (!items.Any())
                return "";

            var ret = new StringBuilder();
            // The first line is the product name followed by a colon. Each changed item's own
            // ToStringChange text follows on its own line.
            ret.AppendLine(string.Format("{0}:", ProductName));
            foreach (var rs in items)
                ret.AppendLine(rs.ToStringChange());
            // Trim removes the newline left by the last AppendLine. For name "P" and items "a" and
            // "b", the result is "P:", "a" and "b" joined by newlines.
            return ret.ToString().Trim();
        }
        #endregion
        #region private
        /// <summary>
        /// Attached to every product item in the constructor. It turns an item's IsChanged
        /// notification into this object's IsChanged notification.
        /// </summary>
        void RegItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A sender that is not an IRegItem is ignored without error.
            var vm = sender as IRegItem;
            if (vm != null)
            {
                // Only the IsChanged property name is forwarded; other item property changes do
                // not reach listeners of this object. The getter then recomputes the value over
                // all product items.
                if (e.PropertyName == Notify.GetPropertyName(() => vm.IsChanged))
                    OnPropertyChanged(() => IsChanged);
            }
        }
        #endregion
    }
}
