/*
 * On the chart's last bar, moves an existing text object to the time textbarsback bars ago and to
 * a height given as a percentage of the visible price scale, centred both ways; a null object
 * raises a runtime error.
 */
using System;

namespace PowerLanguage.Function {
public static class _Text_Float
{
	public static  void Text_Float(this IStudy _this, ITextObject textid, int textbarsback, double textpricepercent)
	{
		if (_this.Bars.LastBarOnChart)
		{
			if (textid != null)
			{
				double highestScaleValue = _this.Environment.HighestScaleValue;
				double lowestScaleValue = _this.Environment.LowestScaleValue;
				// With a scale from 100 to 200 and textpricepercent 25, the price is 125.
				double price = lowestScaleValue + 0.01 * textpricepercent * (highestScaleValue - lowestScaleValue);
				textid.Location = new ChartPoint(_this.Bars.Time[textbarsback], price);
				textid.HStyle = ETextStyleH.Center;
				textid.VStyle = ETextStyleV.Center;
			}
			else
			{
				PublicFunctions.RaiseRunTimeError("Writing value Text_Float Object.");
			}
		}
	}
}
}
