/*
 * View model behind the settings dialog, holding the API key, premium-call flag, cache lifetimes
 * in days and a per-exchange settings list, plus five grid column widths kept in the registry. The
 * expected order is construction, binding as DataContext, then InitSettingsVM to load the current
 * settings on a background task. GetSettingsDF then builds the edited result, and Dispose runs
 * when the window closes to save the widths. InitSettingsVM reaches the window only through
 * syncContext.Send callbacks for its state checks and message boxes.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Threading.Tasks;

using QuandlDataFeed.Properties;

using BrineLia;
using BrineLia.SimplesWPF;

using QuandlServerProxy;

namespace QuandlDataFeed.ViewModel
{
    public class SettingsVM : BaseViewModel
    {
        /// <summary>
        /// Registry subkey under the product's main key where the column widths are read and saved;
        /// it is static and built once from the resource value.
        /// </summary>
        public static string RegExchangeTable = $@"{Resources.RegMain}\Exchanges";

        private int? _exchangeWidth;        
        /// <summary>
        /// The nullable backing field means the registry has not been read yet. The first get
        /// starts from a default of 100, lets RegHelpers.ReadRegistryDouble replace it through the
        /// ref argument, and truncates the result to int (149.6 becomes 149). Later gets return the
        /// cached value. The setter only updates the cache; it raises no change notice and writes
        /// nothing, and Dispose persists the value.
        /// </summary>
        public int ExchangeWidth
        {
            get
            {
                if (!_exchangeWidth.HasValue)
                {
                    double _exchangeWidthRead = 100;
                    RegHelpers.ReadRegistryDouble(RegExchangeTable, "ExchangeWidth", ref _exchangeWidthRead);
                    _exchangeWidth = (int)_exchangeWidthRead;
                }

                return _exchangeWidth.Value;
            }
            set { _exchangeWidth = value; }
        }

        private int? _categoryWidth;        
        /// <summary>
        /// Same lazy registry read as ExchangeWidth, under the value name CategoryWidth with
        /// default 100.
        /// </summary>
        public int CategoryWidth
        {
            get
            {
                if (!_categoryWidth.HasValue)
                {
                    double _categoryWidthRead = 100;
                    RegHelpers.ReadRegistryDouble(RegExchangeTable, "CategoryWidth", ref _categoryWidthRead);
                    _categoryWidth = (int)_categoryWidthRead;
                }

                return _categoryWidth.Value;
            }
            set { _categoryWidth = value; }
        }        

        private int? _priceScaleWidth;        
        /// <summary>
        /// Same lazy registry read as ExchangeWidth, under the value name PriceScaleWidth with
        /// default 100.
        /// </summary>
        public int PriceScaleWidth
        {
            get
            {
                if (!_priceScaleWidth.HasValue)
                {
                    double _priceScaleWidthRead = 100;
                    RegHelpers.ReadRegistryDouble(RegExchangeTable, "PriceScaleWidth", ref _priceScaleWidthRead);
                    _priceScaleWidth = (int)_priceScaleWidthRead;
                }

                return _priceScaleWidth.Value;
            }
            set { _priceScaleWidth = value; }
        }

        private int? _pointValueWidth;        
        /// <summary>
        /// Same lazy registry read as ExchangeWidth, under the value name PointValueWidth, but with
        /// a narrower default of 80.
        /// </summary>
        public int PointValueWidth
        {
            get
            {
                if (!_pointValueWidth.HasValue)
                {
                    double _pointValueWidthRead = 80;
                    RegHelpers.ReadRegistryDouble(RegExchangeTable, "PointValueWidth", ref _pointValueWidthRead);
                    _pointValueWidth = (int)_pointValueWidthRead;
                }

                return _pointValueWidth.Value;
            }
            set { _pointValueWidth = value; }
        }

        private int? _minMovementWidth;        
        /// <summary>
        /// Same lazy registry read as ExchangeWidth, under the value name MinMovementWidth with
        /// default 100.
        /// </summary>
        public int MinMovementWidth
        {
            get
            {
                if (!_minMovementWidth.HasValue)
                {
                    double _minMovementWidthRead = 100;
                    RegHelpers.ReadRegistryDouble(RegExchangeTable, "MinMovementWidth", ref _minMovementWidthRead);
                    _minMovementWidth = (int)_minMovementWidthRead;
                }

                return _minMovementWidth.Value;
            }
            set { _minMovementWidth = value; }
        }


        private string _apiKey = "";
        /// <summary>
        /// The loader replaces this list as a whole rather than editing it in place, then raises
        /// the change notice by hand. The constructor makes it empty so that GetSettingsDF works
        /// before loading finishes.
        /// </summary>
        public List<ExchangeSettingsVM> SettingsExchanges { get; set; }

        /// <summary>
        /// This and the settings properties below store the value and raise a change notice named
        /// by the lambda, so bindings refresh.
        /// </summary>
        public string ApiKey
        {
            get { return _apiKey; }
            set
            {
                _apiKey = value;
                OnPropertyChanged(() => ApiKey);
            }
        }

        private bool _isPremiumCalls;
        public bool IsPremiumCalls
        {
            get { return _isPremiumCalls; }
            set
            {
                _isPremiumCalls = value;
                OnPropertyChanged(() => IsPremiumCalls);
            }
        }

        private int _exchangeCacheDays;
        public int ExchangeCacheDays
        {
            get { return _exchangeCacheDays; }
            set
            {
                _exchangeCacheDays = value;
                OnPropertyChanged(() => ExchangeCacheDays);
            }
        }

        private int _symbolsCacheDays;
        public int SymbolsCacheDays
        {
            get { return _symbolsCacheDays; }
            set
            {
                _symbolsCacheDays = value;
                OnPropertyChanged(() => SymbolsCacheDays);
            }
        }

        private bool _isSettingsLoaded;

        /// <summary>
        /// Becomes true only after InitSettingsVM has filled every property from a successful
        /// result; nothing here resets it.
        /// </summary>
        public bool IsSettingsLoaded
        {
            get { return _isSettingsLoaded; }
            set
            {
                _isSettingsLoaded = value;
                OnPropertyChanged(() => IsSettingsLoaded);
            }
        }


        public SettingsVM() : base(null)
        {
            SettingsExchanges = new List<ExchangeSettingsVM>();
        }

        /// <summary>
        /// Starts loading and returns at once. The work runs on a Task created with LongRunning,
        /// which normally gets its own thread, so a slow service call does not tie up a pool
        /// thread.
        /// </summary>
        public void InitSettingsVM(Window wnd, IQuandlServer service)
        {
            Task getSettingsAsync = new Task(() =>
            {
                // Both flags are set by window event handlers and read only inside
                // syncContext.Send callbacks. If the window has no handle yet, opening is marked
                // by its Loaded event instead of immediately.
                bool isWindowOpened = false;
                bool isWindowClosed = false;

                // ожидание полного открытия окна и привязывание события закрытия окна
                syncContext.Send((_null) =>
                {
                    // жидание открытия окна - восстановление позиции и отображение
                    if (new System.Windows.Interop.WindowInteropHelper(wnd).Handle == IntPtr.Zero)
                        wnd.Loaded += (s, a) => { isWindowOpened = true; };
                    else
                        isWindowOpened = true;

                    // привязывание события закрытия окна
                    wnd.Closing += (s, a) => { isWindowClosed = true; };
                }, null);

                // получение настроек
                SettingsDataFeed settings = null;
                string error = string.Empty;

                // Any exception from the service call, or from filling the properties, lands in
                // the catch below and is reported like a failed result.
                try
                {
                    // если все хорошо - окно выдает положительный результат
                    if (service.Settings.ShowProperties(out settings, out error) && settings != null)
                    {
                        // заполнение настроек
                        ApiKey = settings.ApiKey;
                        IsPremiumCalls = settings.IsPremiumCalls;

                        ExchangeCacheDays = settings.ExchangeCacheDays;
                        SymbolsCacheDays = settings.SymbolsCacheDays;

                        // Configured exchanges come first. Then every name in AllExchanges that is
                        // not already present, compared case-insensitively, gets default settings.
                        // For example, Exchanges holding "ABC" with AllExchanges holding "abc" and
                        // "XYZ" yields ABC plus a default XYZ entry.
                        var list = new List<ExchangeSettingsVM>();

                        // биржи и тикеры
                        if (settings.Exchanges != null)
                            foreach (var item in settings.Exchanges)
                                list.Add(new ExchangeSettingsVM(item));

                        // добавление недостающих бирж
                        if (settings.AllExchanges != null && settings.AllExchanges.Any())
                            foreach (var item in settings.AllExchanges)
                                if (!list.Any(s => string.Equals(s.Exchange, item, StringComparison.InvariantCultureIgnoreCase)))
                                {
                                    var str = ExchangeSettings.Default;
                                    str.Exchange = item;
                                    list.Add(new ExchangeSettingsVM(str));
                                }

                        // The merged list is sorted by exchange name with the default string
                        // comparer, assigned and announced. IsSettingsLoaded is set last, once the
                        // list is ready.
                        SettingsExchanges = list.OrderBy(s => s.Exchange).ToList();
                        OnPropertyChanged(() => SettingsExchanges);
                        IsSettingsLoaded = true;
                    }
                    else
                    {
                        // вывод ошибки
                        syncContext.Send((_null) =>
                        {
                            // The error is shown and the window closed only if the window has
                            // loaded and is not already closing; otherwise nothing is shown and
                            // the window is left as it is.
                            if (isWindowOpened && !isWindowClosed)
                            {
                                MessageBox.Show(wnd, error, ProductPathInfo.ProductPathInfo.ProductName, MessageBoxButton.OK, MessageBoxImage.Error);
                                wnd.Close();
                            }
                        }, null);
                    }
                }
                catch (Exception ex)
                {
                    // Same guard as the failure branch above, but it shows the exception message
                    // instead of the service's error text.
                    syncContext.Send((_null) =>
                    {
                        if (isWindowOpened && !isWindowClosed)
                        {
                            MessageBox.Show(wnd, ex.Message, ProductPathInfo.ProductPathInfo.ProductName, MessageBoxButton.OK, MessageBoxImage.Error);
                            wnd.Close();
                        }
                    }, null);
                }
            }, TaskCreationOptions.LongRunning);
            getSettingsAsync.Start();

        }

        /// <summary>
        /// Builds the result from the current property values. Exchanges whose name is null, empty
        /// or whitespace are dropped, and the rest are converted in list order. The fourth argument
        /// is passed as null. Before a load completes, the exchange array is empty.
        /// </summary>
        public SettingsDataFeed GetSettingsDF()
        {
            var ret = new SettingsDataFeed(
                ApiKey,
                IsPremiumCalls,
                SettingsExchanges.Where(s => !string.IsNullOrWhiteSpace(s.Exchange)).Select(s => s.ToExchangeSettings()).ToArray(),
                null,
                ExchangeCacheDays,
                SymbolsCacheDays
            );

            return ret;
        }

        /// <summary>
        /// Writes all five widths as integer text. A width that was never read or set is first
        /// loaded from the registry by its getter, so it is saved back unchanged.
        /// </summary>
        public override void Dispose()
        {
            RegHelpers.SaveRegistryString(RegExchangeTable, "ExchangeWidth", ExchangeWidth.ToString());
            RegHelpers.SaveRegistryString(RegExchangeTable, "CategoryWidth", CategoryWidth.ToString());
            RegHelpers.SaveRegistryString(RegExchangeTable, "PriceScaleWidth", PriceScaleWidth.ToString());
            RegHelpers.SaveRegistryString(RegExchangeTable, "PointValueWidth", PointValueWidth.ToString());
            RegHelpers.SaveRegistryString(RegExchangeTable, "MinMovementWidth", MinMovementWidth.ToString());
        }
    }
}
