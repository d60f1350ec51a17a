/*
 * Makes the same PivotHigh call as SwingHigh, with strength on both sides, but returns the bar
 * position written to its ref argument instead of the price.
 */
using PowerLanguage;
using PowerLanguage.Function;

namespace PowerLanguage.Function
{
public class SwingHighBar : FunctionSimple<int>
{
	private int _instance;
	private ISeries<double> _price;
	private int _strength;
	private int _length;
	
	public SwingHighBar(CStudyControl ctx) : base(ctx){}
	public SwingHighBar(CStudyControl ctx, int data_stream) : base(ctx, data_stream){}
	
	public int instance { get { return _instance; } set { _instance = value; } }
	public ISeries<double> price { get { return _price; } set { _price = value; } }
	public int strength { get { return _strength; } set { _strength = value; } }
	public int length { get { return _length; } set { _length = value; } }
	
	protected override int CalcBar()
	{
		// This starts at 0, so 0 is returned whenever PivotHigh leaves the argument unchanged.
		int out_FstBar = 0;
		PublicFunctions.PivotHigh(this, price, length, strength, strength, instance, ref out_FstBar);
		return out_FstBar;
	}
}
}
