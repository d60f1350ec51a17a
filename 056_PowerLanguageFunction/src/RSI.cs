/*
 * Maps the ratio of a smoothed average of signed price changes to a smoothed average of absolute
 * changes onto a 0 to 100 scale. On bar 1 both averages start from the last length changes. Later
 * bars update each with the factor 1/length. As a result, changes that are all rising give 100 and
 * changes that are all falling give 0.
 */
using System;
using PowerLanguage;
using PowerLanguage.Function;

namespace PowerLanguage.Function
{
public class RSI : FunctionSeries<double>
{
	private VariableSeries<double> vUp;
	private VariableSeries<double> vDown;
	private double mult_I;
	private ISeries<double> _price;
	private int _length;
	
	public RSI(CStudyControl ctx) : base(ctx){}
	public RSI(CStudyControl ctx, int data_stream) : base(ctx, data_stream){}
	
	public ISeries<double> price { get { return _price; } set { _price = value; } }
	public int length { get { return _length; } set { _length = value; } }
	
	protected override void Create()
	{
		vUp = new VariableSeries<double>(this);
		vDown = new VariableSeries<double>(this);
	}// create
	
	protected override void StartCalc()
	{
		mult_I = 1.0 / length;
	}// StartCalc
	
	protected override double CalcBar()
	{
		if (Bars.CurrentBar == 1)
		{
			vUp.Value = (price.Value - price[length]) / length;
			vDown.Value = PublicFunctions.Average(new Lambda<double>(
				(i) => { return System.Math.Abs(price[i] - price[1 + i]); }), length);
		}
		else
		{
			double VUp_K = price.Value - price[1];
			vUp.Value = vUp[1] + mult_I * (VUp_K - vUp[1]);
			vDown.Value = vDown[1] + mult_I * (System.Math.Abs(VUp_K) - vDown[1]);
		}
		double VRSI_Index = 0;
		// A zero absolute average, such as a flat price, leaves the ratio at 0, and the result is
		// 50.
		if (!PublicFunctions.DoubleEquals(vDown.Value, 0)) VRSI_Index = vUp.Value / vDown.Value;
		return 50 * (VRSI_Index + 1);
	}
}
}
