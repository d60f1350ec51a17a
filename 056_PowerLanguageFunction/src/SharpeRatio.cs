/*
 * Computes a Sharpe ratio from a strategy's open equity, sampled once per month or once per day.
 * Until the first position or non-zero open equity appears, each bar returns 0. Each bar that
 * starts a new period appends the equity change since the last boundary to vCumReturns. On the
 * last chart bar, trailing zeros are removed and the returns are normalised against initial
 * capital. The result is their mean minus the per-period risk-free rate, divided by their standard
 * deviation.
 */
using System;
using PowerLanguage;
using PowerLanguage.Function;
using System.Linq;

namespace PowerLanguage.Function
{
public class SharpeRatio : FunctionSeries<double>
{
	public enum EPeriod
	{
		Monthly = 0,
		Daily = 1
	}

	private double[] vCumReturns;
	private double[] vNormalReturns;
	private int vArraySize;
	private bool vHadOpenPosition;
	private double vLastEquity;
	private VariableSeries<double> vOpenEquity;
	private bool vIsLastBarCalc;
	private readonly IStrategy _ctx;
	private double vRiskFree;
	private EPeriod _period;

	public SharpeRatio(Strategy.SignalObject ctx) : base(ctx)
	{
		_ctx = ctx;
	}

	public EPeriod Period { get { return _period; } set { _period = value; } }

	#region Support function

	private bool IsLastBarCalc()
	{
		return Bars.LastBarOnChart;
	}

	private double _RiskFree { get { return _ctx.InterestRate; } }

	private double _InitialCapital { get { return _ctx.InitialCapital; } }

	/// <summary>
	/// Converts the annual percentage rate to a per-period fraction; for example, 6 with Monthly
	/// gives 6/12/100 = 0.005.
	/// </summary>
	private double getRiskFree()
	{
		switch (Period)
		{
			case EPeriod.Monthly:
				return _RiskFree / 12 / 100;
			case EPeriod.Daily:
				return _RiskFree / 365 / 100;
		}
		throw new NotSupportedException("Not supported period type!");
	}

	#endregion

	protected override void Create()
	{
		vOpenEquity = new VariableSeries<double>(this);
	}// create

	protected override void StartCalc()
	{
		vRiskFree = getRiskFree();
		vCumReturns = null;
		vNormalReturns = null;
		vArraySize = 0;
		vHadOpenPosition = false;
		vLastEquity = 0;
		vIsLastBarCalc = false;
	}// StartCalc

	/// <summary>
	/// Counts the period boundaries between the previous bar and the current bar. Month 11 of one
	/// year to month 2 of the next gives 12*1 + (2 - 11) = 3, and 0 means both bars are in the same
	/// period.
	/// </summary>
	private int getPeriodDiff()
	{
		switch (Period)
		{
			case EPeriod.Monthly:
				{
					int VYear = Bars.Time[0].Year - Bars.Time[1].Year;
					int VMonth = Bars.Time[0].Month - Bars.Time[1].Month;
					return 12 * VYear + VMonth;
				}
			case EPeriod.Daily:
				return (int)((Bars.Time[0].Date - Bars.Time[1].Date).TotalDays);
		}
		throw new NotSupportedException("Not supported period type!");
	}

	/// <summary>
	/// Removes trailing elements equal to tb, so {5, 0, 0} becomes {5}, an array of only tb becomes
	/// empty, and null stays null.
	/// </summary>
	private static void PurgeEnd<T>(ref T[] vArray, T tb) where T : IEquatable<T>
	{
		if (vArray == null) return;
		int vLastValid = vArray.Length;
		for (; vLastValid >= 1; vLastValid--)
		{
			if (!vArray[vLastValid - 1].Equals(tb)) break;
		}
		Array.Resize(ref vArray, vLastValid);
	}

	protected override double CalcBar()
	{
		if (!vHadOpenPosition)
		{
			if (StrategyInfo.MarketPosition != 0 || !PublicFunctions.DoubleEquals(0, StrategyInfo.OpenEquity)) vHadOpenPosition = true;
		}
		if (!vHadOpenPosition)
		{
			return 0;
		}

		vOpenEquity.Value = StrategyInfo.OpenEquity;

		int vDiff = getPeriodDiff();

		if (0 < vDiff)
		{
			// The change is measured up to the previous bar's equity, because the current bar
			// already belongs to the new period; any skipped periods get zero returns.
			Array.Resize(ref vCumReturns, vArraySize + vDiff);
			vCumReturns[vArraySize] = vOpenEquity[1] - vLastEquity;
			for (int i = 1; i < vDiff; i++)
			{
				vCumReturns[vArraySize + i] = 0;
			}
			vArraySize = vArraySize + vDiff;
			vLastEquity = vOpenEquity[1];
		}

		if (IsLastBarCalc() && !vIsLastBarCalc)
		{
			vIsLastBarCalc = true;
			// This block runs once. If a position is open and the last bar crosses no boundary,
			// its unfinished period is added as a final return.
			if (vDiff == 0 && StrategyInfo.MarketPosition != 0)
			{
				Array.Resize(ref vCumReturns, vArraySize + 1);
				vCumReturns[vArraySize] = vOpenEquity.Value - vLastEquity;
			}
			if (vCumReturns != null)
			{
				PurgeEnd(ref vCumReturns, 0.0);
				if (vCumReturns.Length == 0) return this[0];
				vArraySize = vCumReturns.Length - 1;
				Array.Resize(ref vNormalReturns, vArraySize + 1);
				PublicFunctions.CummRatio(vCumReturns, vNormalReturns, vArraySize + 1, _InitialCapital);
				double vMean = vNormalReturns.Average();
				double vEta = PublicFunctions.StandardDeviationCustom(vNormalReturns, vNormalReturns.Length, 0);
				if (!PublicFunctions.DoubleEquals(0, vEta))
					return (vMean - vRiskFree) / vEta;
			}
		}
		return this[0];
	}
}
}
