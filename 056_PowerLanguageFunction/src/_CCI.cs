using System;
using PowerLanguage;

namespace PowerLanguage.Function
{
	/// <summary>
	/// Commodity Channel Index
	///  method is designed to identify cyclical turns in commodities.  It can also be useful 
	/// as an overbought or oversold indicator or to identify reversions away from recent average levels.
	/// </summary>
	public static class _CCI
	{
		public static double CCI(this IInstrument Bars, int length)
		{

			double _ptyOfAve;
			double _meanDeviation;
			int i;
			// Although named HLC3, this uses AvgPrice, which averages four prices whenever Open is
			// positive.
			Lambda<Double> HLC3 = new Lambda<double>((bb) => { return Bars.AvgPrice(bb); });

			_ptyOfAve = PublicFunctions.Average(HLC3, length);

			_meanDeviation = 0;

			for ( i = 0; i < length; i++ )
			{
				_meanDeviation = _meanDeviation + Math.Abs(HLC3[i] - _ptyOfAve);
			}
			// length must be greater than zero, or this divides by zero.
			_meanDeviation = _meanDeviation / length;

			// A flat window returns 0 instead of dividing by zero.
			if ( PublicFunctions.DoubleEquals(_meanDeviation, 0) )
				return 0;

			// For example, a price 3 above the mean with a mean deviation of 2 gives 3 / 0.03 =
			// 100.
			return (HLC3[0] - _ptyOfAve) / (.015 * _meanDeviation);
		}
	}
}
