/*
 * Backs a WPF settings dialog for automated order handling with bindable properties, each of which
 * stores a value and raises a change notification through the base view model's OnPropertyChanged.
 * Several groups of radio-button booleans share one private integer each. Derived properties such
 * as IsAudioExist, IsRealTimeDataBroker and IsBrokerPluginsSettingsEnabled are recomputed on every
 * read and re-announced by the setters they depend on. The constructor stores three host callbacks
 * and runs preInit, after which the host calls Initialize with the real plugin list and flags.
 * Commands open file and folder pickers, play a chosen sound through winmm, and hand a native
 * window handle to the host callbacks for broker and optimization settings.
 */
using System;
using System.Linq;
using WPFControls;
using ProductPathInfo;
using ResourcesManaged.EnumTypes;
using System.Collections.ObjectModel;
using System.Windows.Input;
using System.Windows;
using System.Globalization;
using System.Runtime.InteropServices;

namespace ResourcesManaged.ViewModel
{
	/// <summary>
	/// Plain properties follow one shape: set the field, then notify. They do not compare old and
	/// new values, so every assignment raises a notification, unlike the emulation selectors
	/// further down, which only notify on a real change.
	/// </summary>
	public class AutoTradingSettingsVM : BrineLia.BaseViewModel
	{
		bool _isConfirm = true;
		public bool IsConfirm
		{
			get { return _isConfirm; }
			set
			{
				_isConfirm = value;
				OnPropertyChanged(() => IsConfirm);
			}
		}

		bool _isReplacePartialFill = true;
		public bool IsReplacePartialFill
		{
			get { return _isReplacePartialFill; }
			set
			{
				_isReplacePartialFill = value;
				OnPropertyChanged(() => IsReplacePartialFill);
			}
		}

		bool _isReport = true;
		public bool IsReport
		{
			get { return _isReport; }
			set
			{
				_isReport = value;
				OnPropertyChanged(() => IsReport);
			}
		}

		private bool _isShowAlerts;
		public bool IsShowAlerts
		{
			get { return _isShowAlerts; }
			set
			{
				_isShowAlerts = value;
				OnPropertyChanged(() => IsShowAlerts);
			}
		}


		bool _isOptMode = true;
		public bool IsOptMode
		{
			get { return _isOptMode; }
			set
			{
				_isOptMode = value;
				OnPropertyChanged(() => IsOptMode);
			}
		}

		bool _isCancelMarket = true;
		public bool IsCancelMarket
		{
			get { return _isCancelMarket; }
			set
			{
				_isCancelMarket = value;
				OnPropertyChanged(() => IsCancelMarket);
			}
		}

		/// <summary>
		/// Stored as uint, so negative seconds cannot be set; defaults to 30.
		/// </summary>
		uint _cancelMarketSeconds = 30;
		public uint CancelMarketSeconds
		{
			get { return _cancelMarketSeconds; }
			set
			{
				_cancelMarketSeconds = value;
				OnPropertyChanged(() => CancelMarketSeconds);
			}
		}

		bool _isPlayAudio = true;
		public bool IsPlayAudio
		{
			get { return _isPlayAudio; }
			set
			{
				_isPlayAudio = value;
				OnPropertyChanged(() => IsPlayAudio);
			}
		}

		bool _isEnableAudio = true;
		public bool IsEnableAudio
		{
			get { return _isEnableAudio; }
			set
			{
				_isEnableAudio = value;
				OnPropertyChanged(() => IsEnableAudio);
			}
		}

		string _audioPath;
		public string AudioPath
		{
			get { return _audioPath; }
			set
			{
				_audioPath = value;
				OnPropertyChanged(() => AudioPath);
				// IsAudioExist has no field of its own and is derived from this path, so it is
				// re-announced here; otherwise the view would keep showing the result of the old
				// file check.
				OnPropertyChanged(() => IsAudioExist);
			}
		}

		/// <summary>
		/// Computed from the file system on every read. The path must be non-blank, name an
		/// existing file and have an extension that, lowercased, contains wav. For example a path
		/// ending in .WAV gives .wav and passes, while a missing file or a path ending in .mp3
		/// gives false.
		/// </summary>
		public bool IsAudioExist
		{
			get
			{
				bool result = false;
				if (!string.IsNullOrWhiteSpace(AudioPath))
				{
					result = System.IO.File.Exists(AudioPath) &&
						System.IO.Path.GetExtension(AudioPath).ToLowerInvariant().Contains("wav");
				}
				return result;
			}
		}

		bool _isCantWaitStop = true;
		public bool IsCantWaitStop
		{
			get { return _isCantWaitStop; }
			set
			{
				_isCantWaitStop = value;
				OnPropertyChanged(() => IsCantWaitStop);
			}
		}

		/// <summary>
		/// Returns the number of waveform output devices; preInit treats a zero result as no audio
		/// hardware.
		/// </summary>
		[DllImport("winmm.dll", SetLastError = true)]
		static extern uint waveOutGetNumDevs();

		/// <summary>
		/// Plays the sound named by pszSound; the fdwSound bits come from the SoundFlags enum
		/// below, cast to uint.
		/// </summary>
		[DllImport("winmm.dll", SetLastError = true)]
		static extern bool PlaySound(
		string pszSound,
		UIntPtr hmod,
		uint fdwSound);

		/// <summary>
		/// A new command object is built on each read of the property. Playback is only tried when
		/// IsAudioExist passes, and SND_ASYNC makes the call return at once instead of blocking the
		/// UI thread until the sound ends. Any exception is written to the trace log rather than
		/// shown to the user.
		/// </summary>
		public ICommand TestFilePlayCommand
		{
			get
			{
				return new BrineLia.BaseCommand(
				   () =>
				   {
					   try
					   {
						   if (IsAudioExist)
							   PlaySound(this.AudioPath, (UIntPtr)0, (uint)(SoundFlags.SND_FILENAME | SoundFlags.SND_ASYNC));
					   }
					   catch (Exception ex)
					   {
						   System.Diagnostics.Trace.TraceError(ex.Message);
					   }
				   }
				   );
			}
		}

		/// <summary>
		/// The command parameter is expected to be the invoking element; when it is a UIElement its
		/// host window becomes the dialog owner, otherwise the dialog opens without one. The
		/// current file preselects the dialog only if it still passes IsAudioExist.
		/// </summary>
		public ICommand GetFilePlayCommand
		{
			get
			{
				return new BrineLia.BaseCommand(
				   x =>
				   {
					   Microsoft.Win32.OpenFileDialog saveFileDialog = new Microsoft.Win32.OpenFileDialog();
					   if (IsAudioExist)
					   {
						   saveFileDialog.FileName = AudioPath;
						   saveFileDialog.InitialDirectory = System.IO.Path.GetDirectoryName(AudioPath);
					   }
					   saveFileDialog.Multiselect = false;
					   saveFileDialog.Filter = "Wave files|*.wav";

					   Window window = null;
					   if (x is UIElement)
					   {
						   window = System.Windows.Window.GetWindow(x as UIElement);
					   }
					   bool? showResult = saveFileDialog.ShowDialog(window);
					   // ShowDialog returns a nullable bool; only an explicit true counts as
					   // acceptance, so cancel or null leaves AudioPath as it was, and an accepted
					   // file also refreshes IsAudioExist through the setter.
					   if (showResult.HasValue && showResult.Value)
					   {
						   AudioPath = saveFileDialog.FileName;
					   }
				   }
				   );
			}
		}

		/// <summary>
		/// Both reject settings default to 100; the setters accept any uint and do not relate the
		/// two values to each other.
		/// </summary>
		uint _rejectCount = 100;
		public uint RejectCount
		{
			get { return _rejectCount; }
			set
			{
				_rejectCount = value;
				OnPropertyChanged(() => RejectCount);
			}
		}

		uint _rejectMaxCount = 100;
		public uint RejectMaxCount
		{
			get { return _rejectMaxCount; }
			set
			{
				_rejectMaxCount = value;
				OnPropertyChanged(() => RejectMaxCount);
			}
		}

		/// <summary>
		/// Display strings for the stop emulation choices, built once per instance by the helper
		/// with its second argument false. The chosen entry is exchanged as an integer index
		/// through StopOrdersSelected, which converts with the helper's ToIndex and
		/// FromIndexForStop.
		/// </summary>
		string[] _eStopOrdersEmulations = {
			EPriceOrdersEmulationHelper.ToString(EStopOrdersEmulation.Native, false),
			EPriceOrdersEmulationHelper.ToString(EStopOrdersEmulation.EmulateBidAsk, false),
			EPriceOrdersEmulationHelper.ToString(EStopOrdersEmulation.EmulateTrade, false),
		};
		public string[] EStopOrdersEmulations { get { return _eStopOrdersEmulations; } }
		string[] _eStopLimitOrdersEmulations = {
			EPriceOrdersEmulationHelper.ToString(ELimitOrdersEmulation.Native),
			EPriceOrdersEmulationHelper.ToString(ELimitOrdersEmulation.LimitByBidAsk),
			EPriceOrdersEmulationHelper.ToString(ELimitOrdersEmulation.LimitByTrade),
		};
		public string[] EStopLimitOrdersEmulations { get { return _eStopLimitOrdersEmulations; } }
		/// <summary>
		/// Filled in preInit with every value of ELimitOrdersEmulation in declaration order, so it
		/// stays null until the constructor has run.
		/// </summary>
		ELimitOrdersEmulation[] _eLimitOrdersEmulations;
		public ELimitOrdersEmulation[] ELimitOrdersEmulations { get { return _eLimitOrdersEmulations; } }


		/// <summary>
		/// Notifies StopOrdersSelected rather than StopOrders, so listeners of the index form see
		/// the change; assigning the current value raises nothing.
		/// </summary>
		EStopOrdersEmulation _stopOrders;
		public EStopOrdersEmulation StopOrders
		{
			get { return _stopOrders; }
			set
			{
				if (_stopOrders != value)
				{
					_stopOrders = value;
					OnPropertyChanged(() => StopOrdersSelected);
				}
			}
		}
		/// <summary>
		/// Index view of StopOrders: reading converts the enum through the helper, and writing
		/// converts the index back and goes through the StopOrders setter, which does the change
		/// check and the notification.
		/// </summary>
		public int StopOrdersSelected
		{
			get
			{
				return EPriceOrdersEmulationHelper.ToIndex(StopOrders);
			}
			set
			{
				StopOrders = EPriceOrdersEmulationHelper.FromIndexForStop(value);
			}
		}
		/// <summary>
		/// Same pattern as StopOrders, and its index is also converted back with FromIndexForStop.
		/// </summary>
		EStopOrdersEmulation _stopLimitOrders;
		public EStopOrdersEmulation StopLimitOrders
		{
			get { return _stopLimitOrders; }
			set
			{
				if (_stopLimitOrders != value)
				{
					_stopLimitOrders = value;
					OnPropertyChanged(() => StopLimitOrdersSelected);
				}
			}
		}
		public int StopLimitOrdersSelected
		{
			get
			{
				return EPriceOrdersEmulationHelper.ToIndex(StopLimitOrders);
			}
			set
			{
				StopLimitOrders = EPriceOrdersEmulationHelper.FromIndexForStop(value);
			}
		}
		ELimitOrdersEmulation _limitOrders;
		public ELimitOrdersEmulation LimitOrders
		{
			get { return _limitOrders; }
			set
			{
				if (_limitOrders != value)
				{
					_limitOrders = value;
					OnPropertyChanged(() => LimitOrdersSelected);
				}
			}
		}
		/// <summary>
		/// Index view of LimitOrders; writing uses FromIndexForLimit to turn the index back into an
		/// ELimitOrdersEmulation.
		/// </summary>
		public int LimitOrdersSelected
		{
			get
			{
				return EPriceOrdersEmulationHelper.ToIndex(LimitOrders);
			}
			set
			{
				LimitOrders = EPriceOrdersEmulationHelper.FromIndexForLimit(value);
			}
		}

		/// <summary>
		/// Each convert flag has a seconds companion defaulting to 30, stored as int with no range
		/// check on set.
		/// </summary>
		bool _isConvertUnexecEntryOrders = true;
		public bool IsConvertUnexecEntryOrders
		{
			get { return _isConvertUnexecEntryOrders; }
			set
			{
				_isConvertUnexecEntryOrders = value;
				OnPropertyChanged(() => IsConvertUnexecEntryOrders);
			}
		}

		int _convertUnexecEntryOrdersSeconds = 30;
		public int ConvertUnexecEntryOrdersSeconds
		{
			get { return _convertUnexecEntryOrdersSeconds; }
			set
			{
				_convertUnexecEntryOrdersSeconds = value;
				OnPropertyChanged(() => ConvertUnexecEntryOrdersSeconds);
			}
		}

		bool _isConvertUnexecExitOrders = true;
		public bool IsConvertUnexecExitOrders
		{
			get { return _isConvertUnexecExitOrders; }
			set
			{
				_isConvertUnexecExitOrders = value;
				OnPropertyChanged(() => IsConvertUnexecExitOrders);
			}
		}

		int _convertUnexecExitOrdersSeconds = 30;
		public int ConvertUnexecExitOrdersSeconds
		{
			get { return _convertUnexecExitOrdersSeconds; }
			set
			{
				_convertUnexecExitOrdersSeconds = value;
				OnPropertyChanged(() => ConvertUnexecExitOrdersSeconds);
			}
		}

		bool _isConvertPartialEntryOrders = true;
		public bool IsConvertPartialEntryOrders
		{
			get { return _isConvertPartialEntryOrders; }
			set
			{
				_isConvertPartialEntryOrders = value;
				OnPropertyChanged(() => IsConvertPartialEntryOrders);
			}
		}

		int _convertPartialEntryOrdersSeconds = 30;
		public int ConvertPartialEntryOrdersSeconds
		{
			get { return _convertPartialEntryOrdersSeconds; }
			set
			{
				_convertPartialEntryOrdersSeconds = value;
				OnPropertyChanged(() => ConvertPartialEntryOrdersSeconds);
			}
		}

		bool _isConvertPartialExitOrders = true;
		public bool IsConvertPartialExitOrders
		{
			get { return _isConvertPartialExitOrders; }
			set
			{
				_isConvertPartialExitOrders = value;
				OnPropertyChanged(() => IsConvertPartialExitOrders);
			}
		}

		int _convertPartialExitOrdersSeconds = 30;
		public int ConvertPartialExitOrdersSeconds
		{
			get { return _convertPartialExitOrdersSeconds; }
			set
			{
				_convertPartialExitOrdersSeconds = value;
				OnPropertyChanged(() => ConvertPartialExitOrdersSeconds);
			}
		}

		bool _isRecalcMarketPosChange = true;
		public bool IsRecalcMarketPosChange
		{
			get { return _isRecalcMarketPosChange; }
			set
			{
				_isRecalcMarketPosChange = value;
				OnPropertyChanged(() => IsRecalcMarketPosChange);
			}
		}

		bool _isRecalcOrderFilled = true;
		public bool IsRecalcOrderFilled
		{
			get { return _isRecalcOrderFilled; }
			set
			{
				_isRecalcOrderFilled = value;
				OnPropertyChanged(() => IsRecalcOrderFilled);
			}
		}

		bool _isRecalcOrderRejected = true;
		public bool IsRecalcOrderRejected
		{
			get { return _isRecalcOrderRejected; }
			set
			{
				_isRecalcOrderRejected = value;
				OnPropertyChanged(() => IsRecalcOrderRejected);
			}
		}
		/// <summary>
		/// Reads as true only when the dialog is not opened from portfolio settings, the mode
		/// selection sync is on and the stored flag is true. For example, with
		/// IsFromPortfolioSettings true it reads false whatever is stored. The field keeps its
		/// value while the gate is closed, so turning the sync back on restores it.
		/// </summary>
		bool _isRealTimeDataBroker = true;
		public bool IsRealTimeDataBroker
		{
			get
			{
				if (!IsFromPortfolioSettings)
				{
					if (!IsModeSelectionConfirmationSynck)
					{
						return false;
					}
					return _isRealTimeDataBroker;
				}
				return false;
			}
			// Stores only when the same gate is open, but always notifies, so a bound control that
			// was clicked while gated re-reads the getter and falls back to false.
			set
			{
				if (IsModeSelectionConfirmationSynck && !IsFromPortfolioSettings)
				{
					_isRealTimeDataBroker = value;
				}
				OnPropertyChanged(() => IsRealTimeDataBroker);
			}
		}

		bool _isModeSelectionConfirmationSynck = true;
		public bool IsModeSelectionConfirmationSynck
		{
			get { return _isModeSelectionConfirmationSynck; }
			set
			{
				_isModeSelectionConfirmationSynck = value;
				OnPropertyChanged(() => IsModeSelectionConfirmationSynck);
				// IsRealTimeDataBroker depends on this flag, so it is re-announced here.
				// Initialize, which also sets IsFromPortfolioSettings, notifies it explicitly at
				// its end.
				OnPropertyChanged(() => IsRealTimeDataBroker);
			}
		}

		/// <summary>
		/// Private index behind five mutually exclusive radio-button properties, valid range 0 to
		/// 4. A value outside that range, or one equal to the current index, is ignored and raises
		/// nothing.
		/// </summary>
		int _marketPosSyncDlgShowMode = 0;
		int MarketPosSyncDlgShowMode
		{
			get { return _marketPosSyncDlgShowMode; }
			set
			{
				if (_marketPosSyncDlgShowMode != value && value >= 0 && value <= 4)
				{
					_marketPosSyncDlgShowMode = value;
					// All five views are re-announced so the previously checked one now reads
					// false and unchecks.
					OnPropertyChanged(() => IsShowAssingInitialMarket);
					OnPropertyChanged(() => IsShowAssingInitialMarketAlways);
					OnPropertyChanged(() => IsAssignInitialMarketFlat);
					OnPropertyChanged(() => IsAssignInitialMarketSameAsChart);
					OnPropertyChanged(() => IsAssignInitialMarketActual);
				}
			}
		}
		/// <summary>
		/// Setting false is ignored, because a radio button is unchecked as a side effect of
		/// another one being set true; only setting true moves the shared index. Example:
		/// IsAssignInitialMarketFlat = true stores 2, after which this getter, comparing with 0,
		/// returns false.
		/// </summary>
		public bool IsShowAssingInitialMarket
		{
			get { return MarketPosSyncDlgShowMode == 0; }
			set
			{
				if (value)
					MarketPosSyncDlgShowMode = 0;
			}
		}
		public bool IsShowAssingInitialMarketAlways
		{
			get { return MarketPosSyncDlgShowMode == 1; }
			set
			{
				if (value)
					MarketPosSyncDlgShowMode = 1;
			}
		}
		public bool IsAssignInitialMarketFlat
		{
			get { return MarketPosSyncDlgShowMode == 2; }
			set
			{
				if (value)
					MarketPosSyncDlgShowMode = 2;
			}
		}
		public bool IsAssignInitialMarketSameAsChart
		{
			get { return MarketPosSyncDlgShowMode == 3; }
			set
			{
				if (value)
					MarketPosSyncDlgShowMode = 3;
			}
		}
		public bool IsAssignInitialMarketActual
		{
			get { return MarketPosSyncDlgShowMode == 4; }
			set
			{
				if (value)
					MarketPosSyncDlgShowMode = 4;
			}
		}

		/// <summary>
		/// The setter is protected; preInit fills the collection with two defaults and Initialize
		/// replaces its contents in place, so bindings keep the same collection instance.
		/// </summary>
		public ObservableCollection<string> BrokerPlugins { get; protected set; }
		int _brokerPluginsSelected;
		/// <summary>
		/// No bounds check is made here; IsBrokerPluginsSettingsEnabled uses the index directly
		/// with ElementAt, so it must point inside BrokerPlugins whenever that list is non-empty.
		/// </summary>
		public int BrokerPluginsSelected
		{
			get { return _brokerPluginsSelected; }
			set
			{
				_brokerPluginsSelected = value;
				OnPropertyChanged(() => BrokerPluginsSelected);
				OnPropertyChanged(() => IsBrokerPluginsSettingsEnabled);
			}
		}

		public bool IsBrokerPluginsEnabled
		{
			get
			{
				return BrokerPlugins != null &&
					BrokerPlugins.Any();
			}
		}

		/// <summary>
		/// Host callbacks set once by the constructor: the first answers, for a plugin name,
		/// whether broker settings can be opened, and the second opens them under a native parent
		/// window.
		/// </summary>
		public Func<string, bool> IsBrokerPluginsSettingsEnabledExternal { get; private set; }
		public Action<IntPtr> ShowBrokerSettingsExternal { get; private set; }

		/// <summary>
		/// True only when at least one plugin is listed, the host predicate was supplied and it
		/// returns true for the name at BrokerPluginsSelected. With an empty list it returns false
		/// without touching the index.
		/// </summary>
		public bool IsBrokerPluginsSettingsEnabled
		{
			get
			{
				bool result = false;
				result = IsBrokerPluginsEnabled;
				if (result)
				{
					return IsBrokerPluginsSettingsEnabledExternal != null &&
						IsBrokerPluginsSettingsEnabledExternal(BrokerPlugins.ElementAt(BrokerPluginsSelected));
				}
				return result;
			}
		}

		bool _isRepeat;
		public bool IsRepeat
		{
			get { return _isRepeat; }
			set
			{
				_isRepeat = value;
				OnPropertyChanged(() => IsRepeat);
			}
		}

		bool _isFromPortfolioSettings;
		public bool IsFromPortfolioSettings
		{
			get { return _isFromPortfolioSettings; }
			set
			{
				_isFromPortfolioSettings = value;
				OnPropertyChanged(() => IsFromPortfolioSettings);
			}
		}

		bool _isDefault;
		public bool IsDefault
		{
			get { return _isDefault; }
			set
			{
				_isDefault = value;
				OnPropertyChanged(() => IsDefault);
			}
		}

		bool _isDefaultVisibile = true;
		public bool IsDefaultVisibile
		{
			get { return _isDefaultVisibile; }
			set
			{
				_isDefaultVisibile = value;
				OnPropertyChanged(() => IsDefaultVisibile);
			}
		}

		/// <summary>
		/// The setter is private; only Initialize changes this flag, from the value the host passes
		/// in.
		/// </summary>
		bool _isDTAuthorized = true;
		public bool IsDTAuthorized
		{
			get { return _isDTAuthorized; }
			private set
			{
				_isDTAuthorized = value;
				OnPropertyChanged(() => IsDTAuthorized);
			}
		}

		bool _enableDT = false;
		public bool EnableDT
		{
			get { return _enableDT; }
			set
			{
				_enableDT = value;
				OnPropertyChanged(() => EnableDT);
			}
		}

		int _optimizeDTType = 0;
		/// <summary>
		/// Private index behind IsManualStart, IsCheckOneTime and IsRecurring, range 0 to 2, with
		/// the same ignore-and-notify rules as MarketPosSyncDlgShowMode.
		/// </summary>
		int OptimizeDTType
		{
			get { return _optimizeDTType; }
			set
			{
				if (value != _optimizeDTType && value >= 0 && value <= 2)
				{
					_optimizeDTType = value;
					OnPropertyChanged(() => IsManualStart);
					OnPropertyChanged(() => IsCheckOneTime);
					OnPropertyChanged(() => IsRecurring);
				}
			}
		}

		public bool IsManualStart
		{
			get { return OptimizeDTType == 0; }
			set
			{
				if (value)
					OptimizeDTType = 0;
			}
		}
		public bool IsCheckOneTime
		{
			get { return OptimizeDTType == 1; }
			set
			{
				if (value)
					OptimizeDTType = 1;
			}
		}
		public bool IsRecurring
		{
			get { return OptimizeDTType == 2; }
			set
			{
				if (value)
					OptimizeDTType = 2;
			}
		}

		int _optimizeDTRecurringType = 0;
		/// <summary>
		/// Index behind the four recurrence radio buttons, range 0 to 3; out-of-range or unchanged
		/// values are ignored.
		/// </summary>
		int OptimizeDTRecurringType
		{
			get { return _optimizeDTRecurringType; }
			set
			{
				if (value != _optimizeDTRecurringType && value >= 0 && value <= 3)
				{
					_optimizeDTRecurringType = value;
					OnPropertyChanged(() => IsCheckMinutes);
					OnPropertyChanged(() => IsCheckHours);
					OnPropertyChanged(() => IsCheckDaily);
					OnPropertyChanged(() => IsCheckSessionly);
				}
			}
		}

		public bool IsCheckMinutes
		{
			get { return OptimizeDTRecurringType == 0; }
			set
			{
				if (value)
					OptimizeDTRecurringType = 0;
			}
		}
		public bool IsCheckHours
		{
			get { return OptimizeDTRecurringType == 1; }
			set
			{
				if (value)
					OptimizeDTRecurringType = 1;
			}
		}
		public bool IsCheckDaily
		{
			get { return OptimizeDTRecurringType == 2; }
			set
			{
				if (value)
					OptimizeDTRecurringType = 2;
			}
		}
		public bool IsCheckSessionly
		{
			get { return OptimizeDTRecurringType == 3; }
			set
			{
				if (value)
					OptimizeDTRecurringType = 3;
			}
		}
		/// <summary>
		/// Returns the current culture's long time pattern; a format string holding a single
		/// placeholder yields that pattern unchanged.
		/// </summary>
		public string CustomDateTimeFormat
		{
			get
			{
				return string.Format("{0}", CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern);
			}
		}

		/// <summary>
		/// Public field backing StartTime, starting at midnight; writes made to the field directly
		/// skip the change notification that the property raises.
		/// </summary>
		public DateTime _optimizeTime = new DateTime(2000, 1, 1, 0, 0, 0);
		public DateTime StartTime
		{
			get { return _optimizeTime; }
			set
			{
				_optimizeTime = value;
				OnPropertyChanged(() => StartTime);
			}
		}

		/// <summary>
		/// Recurrence settings default to every 5 minutes and to a count of 1 for days and
		/// sessions, all stored as int with no range check.
		/// </summary>
		int _evryXMinutes = 5;
		public int RecurManyXMinutes
		{
			get { return _evryXMinutes; }
			set
			{
				_evryXMinutes = value;
				OnPropertyChanged(() => RecurManyXMinutes);
			}
		}

		int _recurDays = 1;
		public int CountRecur
		{
			get { return _recurDays; }
			set
			{
				_recurDays = value;
				OnPropertyChanged(() => CountRecur);
			}
		}

		int _recurSessions = 1;
		public int CountRecurSess
		{
			get { return _recurSessions; }
			set
			{
				_recurSessions = value;
				OnPropertyChanged(() => CountRecurSess);
			}
		}

		bool _stopOptimizeSessionStart = true;
		public bool StopOptimizeOnSessionStart
		{
			get { return _stopOptimizeSessionStart; }
			set
			{
				_stopOptimizeSessionStart = value;
				OnPropertyChanged(() => StopOptimizeOnSessionStart);
			}
		}

		bool _confirmation = true;
		public bool AskUserToApply
		{
			get { return _confirmation; }
			set
			{
				_confirmation = value;
				OnPropertyChanged(() => AskUserToApply);
			}
		}

		bool _applyChecked = true;
		public bool ApplyInputsIfBetter
		{
			get { return _applyChecked; }
			set
			{
				_applyChecked = value;
				OnPropertyChanged(() => ApplyInputsIfBetter);
			}
		}

		decimal _percentCheck = 1;
		public decimal CheckPercentCriteria
		{
			get { return _percentCheck; }
			set
			{
				_percentCheck = value;
				OnPropertyChanged(() => CheckPercentCriteria);
			}
		}

		bool _saveResults = true;
		public bool SaveResults
		{
			get { return _saveResults; }
			set
			{
				_saveResults = value;
				OnPropertyChanged(() => SaveResults);
			}
		}

		uint _maxCPUUse = 1;
		public uint MaxCPUUse
		{
			get { return _maxCPUUse; }
			set
			{
				_maxCPUUse = value;
				OnPropertyChanged(() => MaxCPUUse);
			}
		}

		uint _currentCPUUse = 1;
		public uint CurrentCPUUse
		{
			get { return _currentCPUUse; }
			// First pulls the stored value back into the range 1 to MaxCPUUse, so a lowered
			// MaxCPUUse takes effect on the next write. A Yes/No warning appears only when moving
			// up to exactly MaxCPUUse from below while MaxCPUUse is above 1, and answering No
			// keeps the old value. Example: with MaxCPUUse 4 and stored 2, setting 4 asks, setting
			// 3 is stored without asking, and with MaxCPUUse 1 it never asks.
			set
			{
				if (_currentCPUUse > MaxCPUUse)
				{
					_currentCPUUse = MaxCPUUse;
				}
				else if (_currentCPUUse < 1)
				{
					_currentCPUUse = 1;
				}

				bool isMaximalCountMsg = _currentCPUUse < MaxCPUUse && value == MaxCPUUse && MaxCPUUse > 1;
				if (!isMaximalCountMsg || CustomMessageBoxResult.Yes ==
					CustomMessageBox.Show(ResourcesManaged.Properties.TradingResource.CurrentCPUUse_trying_to_use_max_cores_number,
						ProductPathInfo.ProductPathInfo.ProductName, CustomMessageBoxButtons.YesNo, CustomMessageBoxImage.Warning,
						CustomMessageBoxResult.Yes, (Window)null, 500, 400)
					)
				{
					_currentCPUUse = value;
				}
				// Notifies even when the user declined, so a bound control snaps back to the value
				// that was kept.
				OnPropertyChanged(() => CurrentCPUUse);
			}
		}

		int _MaxXHours = 8;
		public int MaxXHours
		{
			get { return _MaxXHours; }
			set
			{
				_MaxXHours = value;
				OnPropertyChanged(() => MaxXHours);
			}
		}

		bool _applyOnStop = true;
		public bool ApplyInputsIfStop
		{
			get { return _applyOnStop; }
			set
			{
				_applyOnStop = value;
				OnPropertyChanged(() => ApplyInputsIfStop);
			}
		}

		bool _useManyTimesGlobal = true;
		public bool ManyTimesGlobalOption
		{
			get { return _useManyTimesGlobal; }
			set
			{
				_useManyTimesGlobal = value;
				OnPropertyChanged(() => ManyTimesGlobalOption);
			}
		}

		/// <summary>
		/// The default report folder is a subfolder of the user's Documents folder, joined to it
		/// with a backslash.
		/// </summary>
		string _reportPath = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\SelfAdaptiveTradingReports";
		public string ReportPath
		{
			get { return _reportPath; }
			set
			{
				_reportPath = value;
				OnPropertyChanged(() => ReportPath);
			}
		}
		/// <summary>
		/// Host callback for the optimization settings window, set once by the constructor.
		/// </summary>
		public Action<IntPtr> ShowOptSettingsExternal { get; private set; }

		bool _isDTVisible = true;
		public bool IsDTVisible
		{
			get { return _isDTVisible; }
			set
			{
				_isDTVisible = value;
				OnPropertyChanged(() => IsDTVisible);
			}
		}

		/// <summary>
		/// The IsCheck properties below are independent flags that default to true; no other member
		/// in this class reads them.
		/// </summary>
		bool _isCheckAutoOrderExecution = true;
		public bool IsCheckAutoOrderExecution
		{
			get { return _isCheckAutoOrderExecution; }
			set
			{
				_isCheckAutoOrderExecution = value;
				OnPropertyChanged(() => IsCheckAutoOrderExecution);
			}
		}
		bool _isCheckSelfAdaptiveTrading = true;
		public bool IsCheckSelfAdaptiveTrading
		{
			get { return _isCheckSelfAdaptiveTrading; }
			set
			{
				_isCheckSelfAdaptiveTrading = value;
				OnPropertyChanged(() => IsCheckSelfAdaptiveTrading);
			}
		}
		bool _isCheckUnfilledStrategy = true;
		public bool IsCheckUnfilledStrategy
		{
			get { return _isCheckUnfilledStrategy; }
			set
			{
				_isCheckUnfilledStrategy = value;
				OnPropertyChanged(() => IsCheckUnfilledStrategy);
			}
		}
		bool _isCheckPartialStrategy = true;
		public bool IsCheckPartialStrategy
		{
			get { return _isCheckPartialStrategy; }
			set
			{
				_isCheckPartialStrategy = value;
				OnPropertyChanged(() => IsCheckPartialStrategy);
			}
		}
		bool _isCheckRecalcOnBroker = true;
		public bool IsCheckRecalcOnBroker
		{
			get { return _isCheckRecalcOnBroker; }
			set
			{
				_isCheckRecalcOnBroker = value;
				OnPropertyChanged(() => IsCheckRecalcOnBroker);
			}
		}
		bool _isCheckGetRealTimeData = true;
		public bool IsCheckGetRealTimeData
		{
			get { return _isCheckGetRealTimeData; }
			set
			{
				_isCheckGetRealTimeData = value;
				OnPropertyChanged(() => IsCheckGetRealTimeData);
			}
		}
		bool _isCheckModeSelection = true;
		public bool IsCheckModeSelection
		{
			get { return _isCheckModeSelection; }
			set
			{
				_isCheckModeSelection = value;
				OnPropertyChanged(() => IsCheckModeSelection);
			}
		}

		bool _isCheckAssingInitialMarket = true;
		public bool IsCheckAssingInitialMarket
		{
			get { return _isCheckAssingInitialMarket; }
			set
			{
				_isCheckAssingInitialMarket = value;
				OnPropertyChanged(() => IsCheckAssingInitialMarket);
			}
		}

		bool _isCheckSelectBrokerPlugin = true;
		public bool IsCheckSelectBrokerPlugin
		{
			get { return _isCheckSelectBrokerPlugin; }
			set
			{
				_isCheckSelectBrokerPlugin = value;
				OnPropertyChanged(() => IsCheckSelectBrokerPlugin);
			}
		}

		/// <summary>
		/// Passes null to the base view model and stores the callbacks before preInit runs, so
		/// IsBrokerPluginsSettingsEnabled, which preInit's selection change re-announces, can
		/// already see the predicate.
		/// </summary>
		public AutoTradingSettingsVM(Func<string, bool> isBrokerPluginsSettingsEnabledFunc, Action<IntPtr> showBrokerSettingsExternal, Action<IntPtr> showOptSettingsExternal)
			: base(null)
		{
			IsBrokerPluginsSettingsEnabledExternal = isBrokerPluginsSettingsEnabledFunc;
			ShowBrokerSettingsExternal = showBrokerSettingsExternal;
			ShowOptSettingsExternal = showOptSettingsExternal;
			preInit();
		}
		/// <summary>
		/// Sets defaults that need code rather than field initializers: the full limit-emulation
		/// list, a two-entry plugin list with the first selected, and audio availability. When the
		/// system reports no wave output devices, both audio flags are switched off so playback is
		/// not offered.
		/// </summary>
		private void preInit()
		{
			_eLimitOrdersEmulations = Enum.GetValues(typeof(ELimitOrdersEmulation)).Cast<ELimitOrdersEmulation>().ToArray();
			BrokerPlugins = new ObservableCollection<string>(new string[] { "Interactive Brokers", "LMAX" });
			BrokerPluginsSelected = 0;
			OnPropertyChanged(() => IsBrokerPluginsEnabled);

			IsEnableAudio = waveOutGetNumDevs() != 0;
			if (!IsEnableAudio)
				IsPlayAudio = false;
		}
		/// <summary>
		/// Called by the host after construction with the real values. The real-time flag is
		/// written to its field directly because its setter would drop the value while the sync
		/// gate or the portfolio flag blocks it. The plugin list is refilled in place and the
		/// selection moves to the last entry whose name equals brokerSelected; if no name matches,
		/// the previous index is kept.
		/// </summary>
		public void Initialize(string[] brokerPlugins, string brokerSelected, bool isFromPortfolioSettings,
			bool isRealTimeDataBroker, bool isDTAuthorized)
		{
			_isRealTimeDataBroker = isRealTimeDataBroker;
			IsFromPortfolioSettings = isFromPortfolioSettings;
			BrokerPlugins.Clear();
			if (brokerPlugins != null &&
				brokerPlugins.Any())
			{
				foreach (var plugin in brokerPlugins)
				{
					BrokerPlugins.Add(plugin);
					if (brokerSelected == plugin)
					{
						BrokerPluginsSelected = BrokerPlugins.Count - 1;
					}
				}
			}
			IsDTAuthorized = isDTAuthorized;
			// Both derived properties are re-announced because their inputs changed without
			// passing through setters that notify them.
			OnPropertyChanged(() => IsRealTimeDataBroker);
			OnPropertyChanged(() => IsBrokerPluginsEnabled);
		}
		/// <summary>
		/// Opens broker settings only when the selected plugin reports settings and a callback
		/// exists; otherwise the call does nothing.
		/// </summary>
		public void ShowBrokerSettings(IntPtr hwnd)
		{
			if (IsBrokerPluginsSettingsEnabled &&
				ShowBrokerSettingsExternal != null)
			{
				ShowBrokerSettingsExternal(hwnd);
			}
		}

		public void ShowOptSettings(IntPtr hwnd)
		{
			// Does nothing when no optimization callback was given to the constructor.
			if (ShowOptSettingsExternal != null)
			{
				ShowOptSettingsExternal(hwnd);
			}
		}

		/// <summary>
		/// The command parameter is the invoking element; its native window handle, looked up
		/// through the helper, becomes the parent handed to the host, starting from IntPtr.Zero.
		/// </summary>
		public ICommand SettingsBrokerPluginCommand
		{
			get
			{
				return new BrineLia.BaseCommand(
				   x =>
				   {
					   IntPtr hwndParent = IntPtr.Zero;//WPF not contain information about WinForms owner
					   BrineLia.UIHelper.GetHwndFromUI(x as UIElement, out hwndParent);
					   ShowBrokerSettings(hwndParent);
				   }
				   );
			}
		}

		/// <summary>
		/// Picks the report folder. Where the common file dialog is supported it uses a folder
		/// picker owned by the parameter when that is a Window, opening at the current path;
		/// otherwise it uses the Windows Forms folder browser without an owner. ReportPath changes
		/// only when the user accepts, so cancelling in either branch keeps the previous folder.
		/// </summary>
		public ICommand SelectReportFilePathCommand
		{
			get
			{
				return new BrineLia.BaseCommand(
				   win =>
				   {
					   var defaultPath = ReportPath;
					   bool wasAccepted = false;
					   if (Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialog.IsPlatformSupported)
					   {
						   var controller = new Microsoft.WindowsAPICodePack.Dialogs.CommonOpenFileDialog { IsFolderPicker = true };
						   if (!string.IsNullOrWhiteSpace(defaultPath))
						   {
							   controller.InitialDirectory = defaultPath;
							   controller.DefaultDirectory = defaultPath;
						   }
						   if (controller.ShowDialog(win as Window) == Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialogResult.Ok)
						   {
							   defaultPath = controller.FileName;
							   wasAccepted = true;
						   }
						   else
							   defaultPath = string.Empty;
					   }
					   else
					   {
						   var controller = new System.Windows.Forms.FolderBrowserDialog
						   {
							   SelectedPath = defaultPath,
						   };
						   if (controller.ShowDialog() == System.Windows.Forms.DialogResult.OK)
						   {
							   defaultPath = controller.SelectedPath;
							   wasAccepted = true;
						   }
						   else
							   defaultPath = string.Empty;
					   }
					   if (wasAccepted)
						   ReportPath = defaultPath;
				   }
				   );
			}
		}

		/// <summary>
		/// Same handle lookup as SettingsBrokerPluginCommand, but forwards to ShowOptSettings.
		/// </summary>
		public ICommand OptSettingsCommand
		{
			get
			{
				return new BrineLia.BaseCommand(
				   x =>
				   {
					   IntPtr hwndParent = IntPtr.Zero;//WPF not contain information about WinForms owner
					   BrineLia.UIHelper.GetHwndFromUI(x as UIElement, out hwndParent);
					   ShowOptSettings(hwndParent);
				   }
				   );
			}
		}

		/// <summary>
		/// Nothing is released on dispose; the imported winmm functions are static and hold no
		/// instance state.
		/// </summary>
		public override void Dispose()
		{
		}
		/// <summary>
		/// Bit flags for the fdwSound argument of PlaySound, combined with bitwise or; this class
		/// only passes SND_FILENAME together with SND_ASYNC.
		/// </summary>
		[Flags]
		public enum SoundFlags : int
		{
			SND_SYNC = 0x0000,  // play synchronously (default)
			SND_ASYNC = 0x0001,  // play asynchronously
			SND_NODEFAULT = 0x0002,  // silence (!default) if sound not found
			SND_MEMORY = 0x0004,  // pszSound points to a memory file
			SND_LOOP = 0x0008,  // loop the sound until next sndPlaySound
			SND_NOSTOP = 0x0010,  // don't stop any currently playing sound
			SND_PURGE = 0x0040,  // purge non-static events for task
			SND_APPLICATION = 0x0080,  // look for application specific association
			SND_NOWAIT = 0x00002000, // don't wait if the driver is busy
			SND_ALIAS = 0x00010000, // name is a registry alias
			SND_ALIAS_ID = 0x00110000, // alias is a predefined ID
			SND_FILENAME = 0x00020000, // name is file name
			SND_RESOURCE = 0x00040004, // name is resource name or atom
		}

	}
}
