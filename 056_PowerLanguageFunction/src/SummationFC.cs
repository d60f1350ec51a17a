/*
 * Keeps a running sum of the last length values of price, so every bar after the first costs only
 * one add and one subtract.
 */
using PowerLanguage;
using PowerLanguage.Function;

namespace PowerLanguage.Function
{
public class SummationFC : FunctionSeries<double>
{
	private VariableSeries<double> sum_value;
	private ISeries<double> _price;
	private int _length;
	
	public SummationFC(CStudyControl ctx) : base(ctx){}
	public SummationFC(CStudyControl ctx, int data_stream) : base(ctx, data_stream){}
	
	public ISeries<double> price { get { return _price; } set { _price = value; } }
	public int length { get { return _length; } set { _length = value; } }
	
	protected override void Create()
	{
		sum_value = new VariableSeries<double>(this);
	}// create
	
	protected override void StartCalc()
	{
	}// StartCalc
	
	private void LoadBar0()
	{
		sum_value.Value = 0;
		for (int n = 0; n < length; n++)
			sum_value.Value += price[n];
	}
	
	protected override double CalcBar()
	{
		// Bar 1 builds the sum in full. After that, the previous sum covers offsets 1..length, and
		// adding price[0] while dropping price[length] shifts it to 0..length-1.
		if (Bars.CurrentBar == 1)
			LoadBar0();
		else
			sum_value.Value = sum_value[1] + price.Value - price[length];
			
		return sum_value.Value;
	}
}
}
