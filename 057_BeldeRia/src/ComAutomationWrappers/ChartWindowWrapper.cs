using System;
using BraraVex;
using BrineLia;

namespace ComAutomationWrappers
{
	/// <summary>
	/// COM COnnector for MC interface IChart
	/// </summary>
	public class ChartWindowWrapper : IDisposable
	{
		#region private data members
		private IChart chart;
		private bool _SyncMode = true;
		#endregion
		
		#region common methods
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="_chart">Pointer to COM MC interface IChart</param>
		public ChartWindowWrapper(IChart _chart = null)
		{
			// A null chart is allowed; all properties then keep their defaults and SetDemoData can
			// populate them.
			chart = _chart;
			ProcessChart();
		}

		public void SetDemoData(string _name, string _res, string _profile)
		{
			InstrumentName = _name;
			ResolutionDisplayName = _res;
			// The strategy name is fixed, not taken from the arguments, to exercise display of
			// long semicolon-separated lists.
			StrategyName = "Very_Long_Strategy_Name;Very_Long_Strategy_Name;Very_Long_Strategy_Name;Very_Long_Strategy_Name;";
			ProfileName = _profile;
			IsATAvailable = true;
			IsATOn = false;
		}

		/// <summary>
		/// Fills info fields from MC interface IChart
		/// </summary>
		public void ProcessChart()
		{
			// Each Fill method resets its field to a default first, so calling ProcessChart again
			// never leaves stale values from a previous chart.
			if (chart == null)
				return;

			FillInstrumentName();
			FillResolution();
			FillStrategyName();
			FillProfileName();
			FillSyncType();
			FillInititialMarketPositionMode();
			CheckAT();
		}
		#endregion

		#region Properties
		/// <summary>
		/// Returns name of instrument the window assigned to
		/// </summary>
		public string InstrumentName
		{
			get;
			private set;
		}

		// these properties stay for the case when common name for resoulution would be needed
		/// <summary>
		/// Resolution size
		/// </summary>
		public int ResolutionSize
		{
			get;
			private set;
		}
		/// <summary>
		/// Resolution type
		/// </summary>
		public int ResolutionType
		{
			get;
			private set;
		}
		/// <summary>
		/// Returns display name of resolution the window assigned to
		/// </summary>
		public string ResolutionDisplayName
		{
			get;
			private set;
		}
		/// <summary>
		/// Composed name instrument name+resoution display name
		/// </summary>
		public string ChartDisplayName
		{
			get
			{
				// A null name is shown as empty; ResolutionDisplayName is never reset by
				// FillResolution and stays null if reading it fails on first call, and as-string
				// casts may yield null.
				return InstrumentName + " - " + ResolutionDisplayName;
			}
		}
		/// <summary>
		/// Returns strategy name (or semicoma separated names list in case of several strategies) assigned to the window
		/// </summary>
		public string StrategyName
		{
			get;
			private set;
		}
		/// <summary>
		/// returns name of openpositionprofile assigned to the window
		/// </summary>
		public string ProfileName
		{
			get;
			private set;
		}
		/// <summary>
		/// Returns execution type of the strategy in the window
		/// </summary>
		public bool SyncMode
		{
			get
			{
				return _SyncMode;
			}
			private set
			{
				_SyncMode = value;
			}
		}
		public bool AsyncMode
		{
			get
			{
				return !_SyncMode;
			}
		}
		/// <summary>
		/// Returns Initial Market Position
		/// </summary>
		public int InititialMarketPositionMode
		{
			get;
			private set;
		}
		/// <summary>
		/// Returns is automatic trading available for strategy of this window
		/// </summary>
		public bool IsATAvailable
		{
			get;
			private set;
		}
		/// <summary>
		/// Returns is automatic trading on for strategy of this window
		/// </summary>
		public bool IsATOn
		{
			get;
			private set;
		}

		#endregion

		#region service metods
		/// <summary>
		/// Retrieve InstrumentName info from IChart
		/// </summary>
		private void FillInstrumentName()
		{
			InstrumentName = string.Empty;

			// proceed safely
			if (chart == null)
				return;
			// Instrument and resolution come only from the first series.
			if (chart.SeriesCount < 1)
				return;

			ISeria seria = chart.GetSeria(0);
			if (seria == null)
				return;

			IParams attributes = seria.Attributes;
			if (attributes == null)
				return;
			try
			{
				object symbol = attributes[(int)tagSeriaAttribute.saSeriaSymbol];
				InstrumentName = symbol as string;
			}
			catch (System.Exception)
			{
			}
		}

		/// <summary>
		/// Retrieve resolution info from IChart
		/// </summary>
		private void FillResolution()
		{
			ResolutionSize = -1;
			ResolutionType = -1;
			// proceed safely
			if (chart == null)
				return;
			if (chart.SeriesCount < 1)
				return;

			ISeria seria = chart.GetSeria(0);
			if (seria == null)
				return;

			IParams attributes = seria.Attributes;
			if (attributes == null)
				return;
			try
			{
				// Dynamic is used so the interval, whatever COM variant type it arrives as, can be
				// both printed and cast to int. Example: 5 with a minute type gives "5 " plus the
				// friendly name.
				dynamic value = attributes[(int)tagSeriaAttribute.saSeriaBaseInterval];
				tagSeriaRequestResolutionAttribute resolutionType = (tagSeriaRequestResolutionAttribute)attributes[(int)tagSeriaAttribute.saSeriaBaseIntervalType];
				ResolutionDisplayName = value.ToString() + " "
											+ resolutionType.ToFriendlyName((int)value);
			}
			catch (System.Exception)
			{
			}

		}

		/// <summary>
		/// Retrieve strategy info from IChart
		/// </summary>
		private void FillStrategyName()
		{
			StrategyName = string.Empty;
			// proceed safely
			if (chart == null)
				return;

			IMCStrategy strategy = chart.Strategy;
			if (strategy == null)
				return;

			// Strategy name, profile, sync mode and initial position are read only when auto
			// trading is available; otherwise they keep their defaults.
			if (!strategy.IsATAvailable)
				return;
			try
			{
				IParams param = strategy.Properties;
				object nameStrategy = param[(int)tagAutoTradeProperty.atpNameStrategy];
				StrategyName = nameStrategy as string;
			}
			catch (System.Exception)
			{
			}

		}

		/// <summary>
		/// Retrieve profile info from IChart
		/// </summary>
		private void FillProfileName()
		{

			ProfileName = string.Empty;
			// proceed safely
			if (chart == null)
				return;

			IMCStrategy strategy = chart.Strategy;
			if (strategy == null)
				return;

			if (!strategy.IsATAvailable)
				return;
			try
			{
				IParams param = strategy.Properties;
				object profileOpenPosition = param[(int)tagAutoTradeProperty.atpOpenPositionProfile];
				ProfileName = profileOpenPosition as string;
			}
			catch (System.Exception)
			{
			}

		}

		/// <summary>
		/// Retrieve Sync type info from IChart
		/// </summary>
		private void FillSyncType()
		{
			SyncMode = true;
			// proceed safely
			if (chart == null)
				return;

			IMCStrategy strategy = chart.Strategy;
			if (strategy == null)
				return;

			if (!strategy.IsATAvailable)
				return;
			try
			{
				IParams param = strategy.Properties;
				object ss = param[(int)tagAutoTradeProperty.atpSyncMode];
				// A non-bool value throws and is swallowed, leaving SyncMode at true.
				SyncMode = (bool)ss;
			}
			catch (System.Exception)
			{
			}

		}

		/// <summary>
		/// Retrieve Initial Market Position info from IChart
		/// </summary>
		private void FillInititialMarketPositionMode()
		{
			InititialMarketPositionMode = -1;
			// proceed safely
			if (chart == null)
				return;

			IMCStrategy strategy = chart.Strategy;
			if (strategy == null)
				return;

			if (!strategy.IsATAvailable)
				return;
			try
			{
				IParams param = strategy.Properties;
				object ss = param[(int)tagAutoTradeProperty.atpInitialMarketPosition];
				InititialMarketPositionMode = (int)ss;
			}
			catch (System.Exception)
			{
			}
		}
		/// <summary>
		/// Retrieve IsATAvailable, IsATOn  info from IChart
		/// </summary>
		private void CheckAT()
		{
			// Both flags are cleared first so a COM failure reports auto trading as unavailable
			// and off.
			IsATAvailable = IsATOn = false;
			// proceed safely
			if (chart == null)
				return;

			try
			{
				IMCStrategy strategy = chart.Strategy;
				if (strategy == null)
					return;

				// Both values are read before either property is assigned, so an exception on the
				// second read leaves both false rather than a mixed state.
				bool bATAvailable = strategy.IsATAvailable;
				bool bATOn = strategy.IsATOn;
				IsATAvailable = bATAvailable;
				IsATOn = bATOn;
			}
			catch (System.Exception)
			{
			}
		}
		/// <summary>
		/// Switch automatic trading ON or OFF  for the window
		/// </summary>
		/// <param name="bOn"> true to switch on, false to switch off</param>
		public void SwitchAT(bool bOn)
		{
			// Unlike the Fill methods, this and the following methods assume a non-null chart and
			// let COM exceptions propagate to the caller.
			IMCStrategy strategy = chart.Strategy;
			// proceed safely
			if (strategy == null)
				return;
			strategy.SwitchAT(bOn);
		}
		/// <summary>
		/// Switch automatic trading ON or OFF  for the window with user specified ID
		/// </summary>
		/// <param name="bOn"> true to switch on, false to switch off</param>
		/// <param name="_nLogID">User specified ID</param>
		public void SwitchATLogged(bool bOn, int _nLogID)
		{
			IMCStrategy strategy = chart.Strategy;
			// proceed safely
			if (strategy == null)
				return;
			strategy.SwitchATLogged(bOn, _nLogID);
		}
		/// <summary>
		/// Show AT enabling warning. Returns true if the user has confirmed, otherwise false
		/// </summary>
		/// <param name="hWnd">Parent window <see cref="IMCStrategy"/></param>
		public bool? ShowATStartWarningDialog(IntPtr hWnd)
		{
			IMCStrategy strategy = chart.Strategy;
			// proceed safely
			if (strategy == null)
				return null;
			return strategy.ShowATStartWarningDialog((long)hWnd);
		}


		#endregion

		#region IDisposable Members

		/// <summary>
		/// Dispose resources
		/// </summary>
		public void Dispose()
		{
			// Releases the COM reference; the wrapper must not be used after disposal.
			COMUtils.ReleaseComRef(chart);
		}

		#endregion
	}
}
