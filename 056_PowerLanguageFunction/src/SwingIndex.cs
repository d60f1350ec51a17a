/*
 * Adds a Calc extension to IInstrument that scores the bar at offset i against the bar before it
 * (i+1), scaled by the daily limit. It returns 0 when that limit or vR is 0.
 */
using System;
using PowerLanguage;

namespace PowerLanguage.Function
{
public static class SwingIndex
{
	public static double Calc(this IInstrument Bars, int i)
	{
		if (!PublicFunctions.DoubleEquals(Bars.Info.DailyLimit, 0))
		{
			double vRealRange, vR;
			double vTop = Math.Abs((Bars.High[i]) - Bars.Close[i+1]);
			double vBot = Math.Abs((Bars.Low[i]) - Bars.Close[i+1]);
			double vHL = (Bars.High[i]) - Bars.Low[i];
			double vS = Math.Abs(Bars.Close[i+1] - Bars.Open[i+1]);
			// vRealRange is the larger gap from the previous close, either to this bar's high or
			// to its low. vR picks its formula by comparing that gap with the high-low range.
			if (vTop >= vBot)
			{
				vRealRange = vTop;
				if (vTop >= vHL)
					vR = vTop - 0.5 * vBot + 0.25 * vS;
				else
					vR = vHL + 0.25 * vS;
			}
			else
			{
				vRealRange = vBot;
				if (vBot >= vHL)
					vR = vBot - 0.5 * vTop + 0.25 * vS;
				else
					vR = vHL + 0.25 * vS;
			}

			if (!PublicFunctions.DoubleEquals(vR, 0))
				return 50 * ((Bars.Close[i] - Bars.Close[i+1] + 0.5 * (Bars.Close[i] - Bars.Open[i]) + 0.25 * (Bars.Close[i+1] - Bars.Open[i+1])) / vR) * vRealRange / Bars.Info.DailyLimit;
			else
				return 0;
		}
		else
			return 0;
	}
}
}
