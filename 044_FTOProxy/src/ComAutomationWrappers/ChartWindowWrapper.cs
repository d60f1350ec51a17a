/*
 * Wraps a chart COM object and copies its instrument, resolution, strategy, profile, sync mode,
 * initial position mode and auto-trading state into read-only properties. The constructor stores
 * the chart and calls ProcessChart, which runs each Fill method and then CheckAT. Each of these
 * first resets its property to a default (empty, -1, true or false) and then reads from the first
 * series' attributes or the strategy's property set. Exceptions are swallowed, so a failed read
 * keeps the default. SwitchAT, SwitchATLogged and ShowATStartWarningDialog pass calls straight to
 * the chart's strategy, and Dispose releases the chart reference.
 */
using System;
using System.Windows;
using BrineLia;
using BraraVex;
using ComAutomationWrappers;

namespace ComAutomationWrappers
{
	// wrapper class
	public class ChartWindowWrapper : IDisposable
	{
		/// <summary>
		/// Backing field for both SyncMode and AsyncMode, which always return opposite values; it
		/// starts true, the same default FillSyncType sets.
		/// </summary>
		bool _SyncMode = true;

		#region public perporties

		public string InstrumentName { get; private set; } // instrument's name
		public int ResolutionSize { get; private set; } // resolution's size
		public int ResolutionType { get; private set; } // resolution's type
		public string ResolutionDisplayName { get; private set; } // resolution's display name
		/// <summary>
		/// A name that was never set, since FillResolution only assigns it after both attributes
		/// read successfully, is shown as empty.
		/// </summary>
		public string ChartDisplayName { get { return InstrumentName + " - " + ResolutionDisplayName; } } // chart display name

		public string StrategyName { get; private set; } // strategies name
		public string ProfileName { get; private set; } // profile name
		public bool SyncMode { get { return _SyncMode; } private set { _SyncMode = value; } } // sync | async modes
		public bool AsyncMode { get { return !_SyncMode; } } // mode depending on _SyncMode values

		public int InititialMarketPositionMode { get; private set; } // market position justification

		public bool IsATAvailable { get; private set; } // automatic trading concept
		public bool IsATOn { get; private set; } // current state (on/off) of autotrading

		#endregion

		// initialize chart object
		BraraVex.IChart chart;
		/// <summary>
		/// A null chart is accepted: ProcessChart then returns at once and the properties keep
		/// their initial values, as when only SetDemoData is used.
		/// </summary>
		public ChartWindowWrapper(BraraVex.IChart _chart = null)
		{
			chart = _chart;
			// ProcessChart may be called again later to refresh every value from the same chart.
			ProcessChart(); // aggregate/initialize values
		}

		// fill public perporties
		public void ProcessChart()
		{
			if (chart == null) return;

			FillInstrumentName();
			FillResolution();
			FillStrategyName();
			FillProfileName();
			FillSyncType();
			FillInititialMarketPositionMode();
			CheckAT();
		}

		// fill public perporties (short version)
		public void SetDemoData(string _name, string _res, string _profile)
		{
			// Sets display values without reading any chart; StrategyName gets fixed text whatever
			// the arguments, and resolution size, type and sync mode are left as they were.
			InstrumentName = _name;
			ResolutionDisplayName = _res;
			StrategyName = "Very_Long_Strategy_Name;Very_Long_Strategy_Name;Very_Long_Strategy_Name;Very_Long_Strategy_Name;";
			ProfileName = _profile;

			IsATAvailable = true;
			IsATOn = false;
		}

		void FillInstrumentName()
		{
			this.InstrumentName = string.Empty;

			if (this.chart == null) return;
			// Series 0 is taken as the main series; a chart with no series leaves the name empty.
			if (chart.SeriesCount < 1) return;
			ISeria mainSeria = chart.GetSeria(0);
			if (mainSeria == null) return;
			IParams seriaAttributes = mainSeria.Attributes;
			if (seriaAttributes == null) return;

			try
			{
				// A failed attribute read or conversion is swallowed, leaving the empty string set
				// above.
				this.InstrumentName = seriaAttributes[(int)tagSeriaAttributeType.saInstrumentName];
			}
			catch (Exception) { }
		}

		void FillResolution()
		{
			this.ResolutionSize = -1;
			this.ResolutionType = -1;

			if (this.chart == null) return;
			if (chart.SeriesCount < 1) return;
			ISeria mainSeria = chart.GetSeria(0);
			if (mainSeria == null) return;
			IParams seriaAttributes = mainSeria.Attributes;
			if (seriaAttributes == null) return;

			try
			{
				var resolutionSize = seriaAttributes[(int)tagSeriaAttributeType.saResolutionSize];
				tagSeriaRequestResolutionAttribute resulutionType = (tagSeriaRequestResolutionAttribute)seriaAttributes[(int)tagSeriaAttributeType.saResolution];
				// The display name is the raw size, a space, then the type's friendly name
				// computed for that size; if either attribute read throws, the assignment is
				// skipped.
				this.ResolutionDisplayName = resolutionSize.ToString()
					+ " " + resulutionType.ToFriendlyName((int)resolutionSize);
			}
			catch (Exception) { }
		}

		void FillStrategyName()
		{
			this.StrategyName = string.Empty;
			if (this.chart == null) return;
			IMCStrategy mcstrategy = chart.Strategy;
			if (mcstrategy == null) return;
			// Without auto-trading available, the strategy's properties are never read and the
			// name stays empty; the next three methods follow the same rule.
			if (!mcstrategy.IsATAvailable) return;

			try
			{
				IParams mcParams = mcstrategy.Properties;
				this.StrategyName = mcParams[(int)tagMCTradeManagerProp.MCTM_PROP_SELECTED_STRATEGY];
			}
			catch (Exception) { }
		}

		void FillProfileName()
		{
			this.ProfileName = string.Empty;
			if (this.chart == null) return;
			IMCStrategy mcstrategy = chart.Strategy;
			if (mcstrategy == null) return;
			if (!mcstrategy.IsATAvailable) return;

			try
			{
				IParams mcParams = mcstrategy.Properties;
				this.ProfileName = mcParams[(int)tagMCTradeManagerProp.MCTM_PROP_SELECTED_PROFILE];
			}
			catch (Exception) { }
		}

		void FillSyncType()
		{
			this.SyncMode = true;
			if (this.chart == null) return;
			IMCStrategy mcstrategy = chart.Strategy;
			if (mcstrategy == null) return;
			if (!mcstrategy.IsATAvailable) return;

			try
			{
				IParams mcParams = mcstrategy.Properties;
				// If this read fails, SyncMode keeps the true set at the start.
				this.SyncMode = mcParams[(int)tagMCTradeManagerProp.MCTM_PROP_SYNC_MODE];
			}
			catch (Exception) { }
		}

		void FillInititialMarketPositionMode()
		{
			this.InititialMarketPositionMode = -1;
			if (this.chart == null) return;
			IMCStrategy mcstrategy = chart.Strategy;
			if (mcstrategy == null) return;
			if (!mcstrategy.IsATAvailable) return;

			try
			{
				IParams mcParams = mcstrategy.Properties;
				// A value of -1 means no justification mode could be read.
				this.InititialMarketPositionMode = mcParams[(int)tagMCTradeManagerProp.MCTM_PROP_INITIAL_POSITION_JUSTIFICATION];
			}
			catch (Exception) { }
		}

		void CheckAT()
		{
			// Both flags are cleared first, so a missing strategy or a throwing call reports
			// auto-trading as unavailable and off.
			this.IsATAvailable = this.IsATOn = false;
			if (this.chart == null) return;

			try
			{
				IMCStrategy mcstrategy = chart.Strategy;
				if (mcstrategy == null) return;
				// Both values go into locals before either property is set, so a throw on the
				// second read leaves both properties false.
				bool _IsATAvailable = mcstrategy.IsATAvailable;
				bool _IsATOn = mcstrategy.IsATOn;
				this.IsATAvailable = _IsATAvailable;
				this.IsATOn = _IsATOn;
			}
			catch (Exception) { }
		}

		public void SwitchAT(bool bOn)
		{
			// The cached IsATOn is not updated here; ProcessChart must run again to reflect the
			// new state.
			IMCStrategy mcstrategy = chart.Strategy;
			if (mcstrategy == null) return;
			mcstrategy.SwitchAT(bOn);
		}

		public void SwitchATLogged(bool bOn, int _nLogID)
		{
			IMCStrategy mcstrategy = chart.Strategy;
			if (mcstrategy == null) return;
			mcstrategy.SwitchATLogged(bOn, _nLogID);
		}

		public bool? ShowATStartWarningDialog(IntPtr hWnd)
		{
			IMCStrategy mcstrategy = chart.Strategy;
			if (mcstrategy == null) return null;
			// A null result means the chart has no strategy; the window handle is passed as a
			// 64-bit integer.
			return mcstrategy.ShowATStartWarningDialog((Int64)hWnd);
		}

		public void Dispose()
		{
			// Releases the chart's COM reference.
			COMUtils.ReleaseComRef(chart);
		}
	}
}
