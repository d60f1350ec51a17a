/*
 * Builds the data for a window that shows which applications and settings were active at a chosen
 * time. Init takes that time, an optional order ID and a set of records, and sorts the records by
 * the type of their Data: CMCCreateCmd records become MCInstance items, CreatePortfolio records
 * become PortfolioInstance items, and one CTSCreateCmd record becomes the TradingServerInstance.
 * Every property setter raises change notifications for itself and for the properties computed
 * from it, such as Title and IsAnyRunningApplications, so a bound view updates. The constructors
 * with a time all end in Init, while the parameterless one fills in fixed instances directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Input;
using HistoryBrowserProxy.Model;
using HistoryBrowserProxy.Model.Logs;
using HistoryBrowserProxy.Model.SettingsForTime;
using HistoryBrowserProxy.Properties;
using ProductPathInfo;
using BrineLia;
using eltavio;

namespace HistoryBrowserProxy.ViewModel
{
	public class SettingsFromTimeVM : BaseViewModel
	{
		/// <summary>
		/// Starts at the moment of construction, so Title has a time to show even before Init runs.
		/// </summary>
		private DateTime _timeSettings = DateTime.Now;
		private bool _isLoading = false;
		private string _orderID;
		/// <summary>
		/// Starts as true and stays true until Init runs. Init then sets it to false when it gets
		/// no records.
		/// </summary>
		private bool _isData = true;
		private IEnumerable<MCInstance> _mcInstances;
		private IEnumerable<PortfolioInstance> _portfolioInstances;
		private TradingServerInstance _tsInstace;
		/// <summary>
		/// These fixed pairs are exposed read-only through ProfileConnections and
		/// ProfileAdditionals. Init never changes them.
		/// </summary>
		private List<KeyValuePair<string, string>> _profileConnections = new List<KeyValuePair<string, string>>{
			new KeyValuePair<string,string>("Connection", "Demo"),
			new KeyValuePair<string,string>("Login", "demo_user1"),
			new KeyValuePair<string,string>("ServerName", "https://web-order.london-demo.lmax.com"),	
			new KeyValuePair<string,string>("NativeStopPrice", "0"),
			new KeyValuePair<string,string>("ConvertSTLToLMT", "0")				
		};
		private List<KeyValuePair<string, string>> _profileAdditionals = new List<KeyValuePair<string, string>>(){
			new KeyValuePair<string,string>("MIFIDAlgoID", "1"),
			new KeyValuePair<string,string>("AlgoID", "0"),
			new KeyValuePair<string,string>("TIF", "468240600"),
			new KeyValuePair<string,string>("Expiry", "30.12.99 00:00:00"),
		};

		/// <summary>
		/// Заголовок
		/// </summary>
		public string Title
		{
			get {
				// Loading takes priority over everything else. After it comes the order form, and
				// the plain time form is used last.
				if(IsLoading)
					return Resources.SettingsLoading;

				// The month name in the "dd MMMM HH:mm" pattern follows the current culture. For
				// example, 5 March at 14:30 is shown as "05 March 14:30" under an English culture.
				if(!string.IsNullOrWhiteSpace(OrderID))
					return string.Format(Resources.OrderSettingsAt, OrderID, this.TimeSettings.ToString("dd MMMM HH:mm"));

				return string.Format(Resources.SettingsAt, this.TimeSettings.ToString("dd MMMM HH:mm"));
			}
		}

		/// <summary>
		/// Время на котрые инициализированны настройки
		/// </summary>
		DateTime TimeSettings
		{
			get { return _timeSettings; }
			set
			{
				_timeSettings = value;

				// Title is computed from this value, so its change is raised as well. OrderID and
				// IsLoading do the same.
				OnPropertyChanged(() => TimeSettings);
				OnPropertyChanged(() => Title);
			}
		}

		/// <summary>
		/// Идет загрузка
		/// </summary>
		public bool IsLoading
		{
			get { return _isLoading; }
			set
			{
				_isLoading = value;

				OnPropertyChanged(() => IsLoading);
				OnPropertyChanged(() => Title);
			}
		}

		/// <summary>
		/// Индетификатор ордера на котрый сформированы настройки
		/// </summary>
		public string OrderID
		{
			get { return _orderID; }
			set
			{
				_orderID = value;

				OnPropertyChanged(() => OrderID);
				OnPropertyChanged(() => Title);
			}
		}

		/// <summary>
		/// Данные собранны
		/// </summary>
		public bool IsData
		{
			get { return _isData; }
			set
			{
				_isData = value;
				OnPropertyChanged(() => IsData);
			}
		}

		/// <summary>
		/// список Contingency на данное время
		/// </summary>
		public IEnumerable<MCInstance> MCInstances
		{
			get { return _mcInstances; }
			private set
			{
				_mcInstances = value;
				OnPropertyChanged(()=>MCInstances);
				// IsAnyRunningApplications reads both instance lists, so its change is raised
				// whenever either list is replaced.
				OnPropertyChanged(()=>IsAnyRunningApplications);
			}
		}

		/// <summary>
		/// список StrategyPortfolio на данное время
		/// </summary>
		public IEnumerable<PortfolioInstance> PortfolioInstances
		{
			get { return _portfolioInstances; }
			private set
			{
				_portfolioInstances = value;
				OnPropertyChanged(() => PortfolioInstances);
				OnPropertyChanged(() => IsAnyRunningApplications);
			}
		}

		/// <summary>
		/// Событие Trading Server на котрый запущен
		/// </summary>
		public TradingServerInstance TSInstace
		{
			get { return _tsInstace; }
			private set
			{
				_tsInstace = value;
				OnPropertyChanged(() => TSInstace);
			}
		}

		/// <summary>
		/// Запущено хотябы что то
		/// </summary>
		public bool IsAnyRunningApplications
		{
			get
			{
				// A null list counts the same as an empty one.
				return (MCInstances != null && MCInstances.Any())
					|| (PortfolioInstances != null && PortfolioInstances.Any());
			}
		}

		/// <summary>
		/// Mapping сгенерированный
		/// </summary>
		public string Mapping
		{
			get { 
				return "mappingLogID=10 profileID=4 mc_symbol={name=\"EUR / USD\" root=\"EUR / USD\" description=\"\" exchange=\"FOREX\" dataFeed=\"LMAX\" symbolCategory=TS_CATEGORY_FOREX expirationDate=0 priceScaleCode=112 priceScale=1E-05 minMove=1 bigPointValue=1000 PutOrCall=False strikePrice=0 meaninglessFieldsMask=809 currencyCode=TS_CURRENCY_NONE} broker_symbol={name=\"EUR / USD\" root=\"EUR / USD\" description=\"\" exchange=\"FOREX\" dataFeed=\"LMAX\" symbolCategory=TS_CATEGORY_FOREX expirationDate=0 priceScaleCode=112 priceScale=1E-05 minMove=1 bigPointValue=1000 PutOrCall=False strikePrice=0 meaninglessFieldsMask=-1 currencyCode=TS_CURRENCY_NONE} broker_hash=\"\""; 
			}
		}

		public IEnumerable<KeyValuePair<string, string>> ProfileConnections
		{
			get { return _profileConnections; }
		}

		public IEnumerable<KeyValuePair<string, string>> ProfileAdditionals
		{
			get { return _profileAdditionals; }
		}

		/// <summary>
		/// Конструктор тестовый
		/// </summary>
		public SettingsFromTimeVM()
			: base(null)
		{
			// Uses the property setters instead of the fields, so change notifications are raised
			// even during construction.
			MCInstances = new MCInstance[]{
				new MCInstance(DateTime.Now, 654574, ProductPathInfo.ProductPathInfo.ProductName)};
			PortfolioInstances = new PortfolioInstance[]{
				new PortfolioInstance(DateTime.Now, 654744, ProductPathInfo.ProductPathInfo.ProductName)};

			var tsApps = new List<object>();
			var prefTrd = new PreferencesTrading{ ShowErrorPopUp = true, SoundAlert = true, ReqReversePosition = true, NoneSign = "TEST" };
			tsApps.Add(new PreferencesTradingAdapterVM(prefTrd));
			tsApps.Add(new AutoTradingSettingsAdapterVM(DateTime.Now.AddHours(-1),
							new StartAutoTradingEvent(), new StartAutoTradingCmd(), 
							new StrategyATSwitchOnCmd{
								StrategyProperties = new StrategyProperties{CommissionName = "1$"},
								ATBrokerSetting = new ATBrokerSettings{ recalcOnMarketPositionChange = true }
							},
							new InitializeProfileEvent{ profileName = "LMAX" },
							prefTrd));


			// The same PreferencesTrading object is passed to both adapters, so they share it.
			TSInstace = new TradingServerInstance(DateTime.Now, 543547, tsApps);
		}

		/// <summary>
		/// Конструктор инициализатор
		/// </summary>
		/// <param name="timeSettings">Время котрый вывести при отсутствии данных</param>
		public SettingsFromTimeVM(DateTime timeSettings)
			: this(timeSettings, null)
		{
		}

		/// <summary>
		/// Конструктор инициализатор
		/// </summary>
		/// <param name="timeSettings">Время котрый вывести при отсутствии данных</param>
		/// <param name="orderID">Ордер ID</param>
		public SettingsFromTimeVM(DateTime timeSettings, string orderID)
			: this(timeSettings, null, orderID)
		{
			
		}

		/// <summary>
		/// Конструктор инициализатор
		/// </summary>
		/// <param name="timeSettings">Время котрый вывести при отсутствии данных</param>
		/// <param name="records">Записи из которых вывести информацию</param>
		/// <param name="orderID">Ордер ID</param>
		public SettingsFromTimeVM(DateTime timeSettings, IEnumerable<RecordData> records, string orderID)
			: base(null)
		{
			// The shorter constructors reach this one with null records. In that case Init sets
			// IsData to false.
			Init(timeSettings, records, orderID);
		}

		/// <summary>
		/// Инициализатор
		/// </summary>
		/// <param name="timeSettings">Время котрый вывести при отсутствии данных</param>
		/// <param name="records">Записи из которых вывести информацию</param>
		/// <param name="orderID">Ордер ID</param>
		public void Init(DateTime timeSettings, IEnumerable<RecordData> records = null, string orderID = null)
		{
			TimeSettings = timeSettings;
			OrderID = orderID;

			// The records are enumerated several times here (Any, two Where queries and
			// SingleOrDefault). A lazy sequence is therefore evaluated again on each pass.
			if (records != null && records.Any())
			{
				// Получаем запущенных на данное время Contingency
				var recsMCreate = records.Where(r => r.Data is CMCCreateCmd); //get record about MC running
				// ToArray fixes the result at this point, so later changes to records do not alter
				// the bound list.
				MCInstances = recsMCreate.Select(r => new MCInstance(r.RecTime, r.Module.ProcessId, ((CMCCreateCmd)r.Data).productName)).ToArray();

				//Получаем запущенных на данное время Portfolio
				var recCreatePortfolio = records.Where(r => r.Data is CreatePortfolio); // get record about portfolio running
				// The display name is the record's productName followed by the PortfolioTrader
				// resource text, joined by a space.
				PortfolioInstances = recCreatePortfolio.Select(r => new PortfolioInstance(r.RecTime, r.Module.ProcessId, 
					string.Format("{0} {1}", ((CreatePortfolio)r.Data).productName, Resources.PortfolioTrader))).ToArray();

				//Получаем настройки
				var recTSInit = records.SingleOrDefault(r => r.Data is CTSCreateCmd); //get record about TS
				// SingleOrDefault throws if more than one record carries a CTSCreateCmd. If there
				// is none, TSInstace keeps its earlier value.
				if(recTSInit != null)
					TSInstace = new TradingServerInstance(recTSInit.RecTime, recTSInit.Module.ProcessId, records);

				// When records is null or empty, IsData becomes false, and the instance lists and
				// TSInstace keep whatever they held before.
				IsData = true;
			}
			else
				IsData = false;
		}

		/// <summary>
		/// закрыть
		/// </summary>
		public ICommand CloseCommand
		{
			get
			{
				// A new command is created on each get. Its parameter is expected to be the
				// window, and any other value, including null, does nothing.
				return new BaseCommand(x =>
				{
					//wndow close
					if (x != null && x is System.Windows.Window)
						(x as System.Windows.Window).Close();
				});
			}
		}

		public override void Dispose()
		{
		}
	}
}
