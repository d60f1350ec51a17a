/*
 * Backs the registry settings editor. It builds a fixed list of global registry items, discovers
 * product keys under the application's root registry key, and selects the product whose executable
 * sits in the product folder. Change notifications from items and products are relayed into one
 * IsChanged flag for the view. Apply and Cancel handle the global items first and then every
 * detected product, and the apply command asks for confirmation using the summary from
 * ToStringChange.
 */
using Microsoft.Win32;
using System;
using System.Windows;
using System.IO;
using RSUtility.EnumsType;
using System.Diagnostics;
using RSUtility.Interfaces;
using BrineLia;
using System.Collections.Generic;
using System.Linq;
using RSUtility.Model;
using System.Text;
using System.Windows.Input;
using WPFControls;

namespace RSUtility.ViewModel
{
    public class RegSettingsVM : BaseViewModel, IGlobalRegs
    {
        #region Fields
        private ProductRegSettings _productSelected;
        #endregion

        #region Properties
        /// <summary>
        /// Each root is the application registry root with a fixed subkey name appended directly,
        /// with no separator added, so the root value decides whether a path delimiter appears.
        /// </summary>
        public string BugSlayerRegistry { get { return string.Format("{0}{1}", App.RootRegistry, "BugSlayer"); } }
        public string PowerLanguageRegistry { get { return string.Format("{0}{1}", App.RootRegistry, "Power Language"); } }

        public ProductRegSettings ProductSelected {
            get
            {
                return _productSelected;
            }
            // IsSelectedProduct is computed from ProductSelected and has no setter, so it is
            // raised here to stay in step.
            set
            {
                _productSelected = value;
                OnPropertyChanged(() => ProductSelected);
                OnPropertyChanged(() => IsSelectedProduct);
            }
        }

        private ProductRegSettings[] _detectedAllProduct;
        public ProductRegSettings[] DetectedAllProduct
        {
            get { return _detectedAllProduct; }
            set
            {
                _detectedAllProduct = value;
                OnPropertyChanged(() => DetectedAllProduct);
            }
        }

        /// <summary>
        /// Holds the global items, filled once by Init.
        /// </summary>
        private List<IRegItem> _regItems { get; set; }

        public IEnumerable<IRegItem> RegItems
        {
            get
            {
                return _regItems;
            }
        }

        public bool IsSelectedProduct
        {
            get { return ProductSelected != null; }
        }

        public bool IsChanged
        {
            get
            {
                // Global items are checked first. Products are consulted only when no global item
                // reports a change, and a null list counts as unchanged.
                bool resultGlobal = _regItems != null
                    && _regItems.Any(r => r.IsChanged);

                if (!resultGlobal)
                {
                    return (DetectedAllProduct != null)
                        && DetectedAllProduct.Any(p => p.IsChanged);
                }

                return resultGlobal;

            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Runs the same detection as the other constructor but discards whether any product was
        /// found.
        /// </summary>
        public RegSettingsVM():base(null) {
            Init();
        }

        /// <summary>
        /// The out flag carries Init's result, so the caller can react when no product could be
        /// detected.
        /// </summary>
        public RegSettingsVM(out bool isDetectProduct)
            : base(null)
        {
            isDetectProduct = Init();
        }

        /// <summary>
        /// The steps run in order: global items and their handlers, then the product list, then
        /// matching the current product by name, then product handlers. It returns false only when
        /// no executable is found and no product key exists, and in that case the product handlers
        /// are never attached. An executable whose description matches no key still returns true,
        /// with nothing selected.
        /// </summary>
        public bool Init()
        {
            string productName = ""; 
            _regItems = FillRegSettings();

            foreach (var item in _regItems)
            {
                item.PropertyChanged += RegItem_PropertyChanged;
            }

            // Each matching subkey name becomes a product settings object, and this view model is
            // passed in as its first argument.
            DetectedAllProduct = DetectAllProducts()
                .Select(p => new ProductRegSettings(this,p)).ToArray();

            if (DetectCurentProduct(out productName))
            {
                // Any keeps Single from failing on an unmatched name. Single still throws if two
                // products report the same name.
                if (DetectedAllProduct.Any(p => p.ProductName == productName))
                {
                    this.ProductSelected = DetectedAllProduct.Single(p => p.ProductName == productName);                    
                }
            }
            else
            {
                if (!DetectedAllProduct.Any())
                {
                    return false;
                }
            }
            
            foreach (var item in DetectedAllProduct)
            {
                item.PropertyChanged += ProductRegSettings_PropertyChanged;
            }

            return true;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Builds the fixed global item list. Each entry takes a display label, a category, a
        /// registry value kind, a key path and a value name, a description resource, and further
        /// arguments defined by each item class. Four entries share the StudyRunner key.
        /// </summary>
        private List<IRegItem> FillRegSettings()
        {
            return new List<IRegItem>
            {
                new RegItemDirectory(
                    "BugSlayer: Путь к логам",
                    CategotyType.Global,
                    RegistryValueKind.String,
                    string.Format("{0}",BugSlayerRegistry),
                    "BugSlayer\\Log Directory",
                    Properties.Resources.MC_10330,
                    ProductPathInfo.ProductPathInfo.LocalApplicationDataPath, false),

                new RegItemBool(
                    "BugSlayer: Быстрый логгер",
                    CategotyType.Global,
                    RegistryValueKind.String,
                    string.Format("{0}", BugSlayerRegistry),
                    "FastTrace\\Enabled",
                    Properties.Resources.MC_14659,
                    false, true, false, "True","False"),                

                new RegItemInt(
                    "Количество потоков (нитей) при оптимизации",
                    CategotyType.Global,
                    RegistryValueKind.DWord,
                    string.Format("{0}\\StudyRunner", PowerLanguageRegistry),
                    "NumberOfThreadsOnOptimization",
                    Properties.Resources.Optimization, 0, false),

                new RegItemInt(
                    "Логирование разницы времени компьютера и бара / сек",
                    CategotyType.Global,
                    RegistryValueKind.DWord,
                    string.Format("{0}\\StudyRunner", PowerLanguageRegistry),
                    "TraceBarDateTimeDelay_in_sec",
                    Properties.Resources.MC_20588, 0, false),

                new RegItemInt(
                    "Частота сравнения времени компьютера и бара / мсек",
                    CategotyType.Global,
                    RegistryValueKind.DWord,
                    string.Format("{0}\\StudyRunner", PowerLanguageRegistry),
                    "CheckBarDateTimePeriod_in_ms",
                    Properties.Resources.MC_20588, 60000, false),

                new RegItemInt(
                    "AutoTrading: Дополнительный инструментарий для анализа генерирования ордеров",
                    CategotyType.Global,
                    RegistryValueKind.DWord,
                    string.Format("{0}\\StudyRunner", PowerLanguageRegistry),
                    "DumpStrategySendedOrders",
                    Properties.Resources.MC_18988, 0, false),

            };
        }

        /// <summary>
        /// Relays only a product's IsChanged notification. Other properties, and senders that are
        /// not products, are ignored.
        /// </summary>
        private void ProductRegSettings_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            ProductRegSettings vm = sender as ProductRegSettings;
            if (vm != null)
            {
                if (e.PropertyName == GetPropertyName(() => vm.IsChanged))
                {
                    OnPropertyChanged(() => IsChanged);
                }
            }
        }

        public bool DetectCurentProduct(out string nameProduct)
        {
            string directory = ProductPathInfo.ProductPathInfo.ProductPath;
            string[] files = Directory.GetFiles(directory);
            // The first file in the product folder whose name contains the marker and whose
            // extension contains "exe" is taken. Directory.GetFiles throws
            // if the folder is absent.
            string exefile = files.FirstOrDefault((f) => Path.GetFileName(f).ToLowerInvariant().Contains("braravex") &&
                                                          Path.GetExtension(f).ToLowerInvariant().Contains("exe"));
            // Set before the check so that it is null whenever the method returns false.
            nameProduct = null;

            if (!string.IsNullOrEmpty(exefile))
            {
                // The product name is the file description from the executable's version resource,
                // which Init compares with each product's name.
                FileVersionInfo info = FileVersionInfo.GetVersionInfo(exefile);
                nameProduct = info.FileDescription;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Lists the direct subkeys of the root registry key and keeps those whose name contains
        /// the marker, ignoring case.
        /// </summary>
        public string[] DetectAllProducts()
        {
            string[] subkeys = new string[0];
            RegHelpers.ReadRegistryKeysBySubPath(App.RootRegistry, "", ref subkeys);

            return subkeys.Where(v => v.ToLowerInvariant().Contains("braravex")).ToArray();
        }

        /// <summary>
        /// Global items are written before products. Both lists must already have been filled by
        /// Init.
        /// </summary>
        public void Apply()
        {
            foreach (var item in _regItems)
            {
                item.Apply();
            }

            foreach (var item in DetectedAllProduct)
            {
                item.Apply();
            }
        }

        /// <summary>
        /// Reverts in the same order as Apply: global items first, then every detected product.
        /// </summary>
        public void Cancel()
        {
            foreach (var item in _regItems)
            {
                item.Cancel();
            }

            foreach (var item in DetectedAllProduct)
            {
                item.Cancel();
            }
        }

        /// <summary>
        /// Builds the confirmation text: a "Global:" heading with one line per changed global item,
        /// then each changed product's own text with no heading. The result is trimmed, so with no
        /// changes it is an empty string.
        /// </summary>
        public string ToStringChange()
        {
            StringBuilder sb = new StringBuilder();
            
            var gReg = this._regItems.Where(i => i.IsChanged).ToArray();

            if (gReg.Any())
            {
                sb.AppendLine("Global:");
                foreach (var item in gReg)
                {
                    sb.AppendLine(item.ToStringChange());
                }
            }
            {
                var pReg = DetectedAllProduct.Where(i => i.IsChanged).ToArray();

                if (pReg.Any())
                {
                    foreach (var item in pReg)
                    {
                        sb.AppendLine(item.ToStringChange());
                    }
                }
                return sb.ToString().Trim();
            }

        }

        /// <summary>
        /// A new command object is created each time the property is read. The command parameter
        /// becomes the owner window of the confirmation box; any parameter that is not a Window
        /// gives a null owner.
        /// </summary>
        public ICommand ApplyAllSettings
        {
            get
            {
                return new BaseCommand(
                    (x) => {
                        var result = CustomMessageBox.Show(
                            string.Format("Хотите применить настройки?\r\n{0}",ToStringChange()),
                            "RSUtility",
                            CustomMessageBoxButtons.YesNo,
                            CustomMessageBoxImage.Question,
                            CustomMessageBoxResult.Yes,
                            x as Window,500,400);
                        // Nothing is written unless the user answers Yes.
                        if (result == CustomMessageBoxResult.Yes)
                        {
                            Apply();
                        }
                    });
            }
        }

        /// <summary>
        /// The same relay as the product handler, but for global items: only an item's IsChanged
        /// re-raises this view model's IsChanged.
        /// </summary>
        private void RegItem_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            IRegItem vm = sender as IRegItem;
            if (vm != null && e.PropertyName == GetPropertyName(() => vm.IsChanged))
            {
                OnPropertyChanged(() => IsChanged);
            }
        }

        /// <summary>
        /// Nothing is released here, so the item and product handlers attached in Init stay
        /// subscribed.
        /// </summary>
        public override void Dispose()
        {
        }
        #endregion
    }
}
