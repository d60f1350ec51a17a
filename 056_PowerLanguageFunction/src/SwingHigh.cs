/*
 * Returns the price that PublicFunctions.PivotHigh reports for price over length bars. It passes
 * strength as both strength arguments and uses instance to select which pivot.
 */
using PowerLanguage;
using PowerLanguage.Function;

namespace PowerLanguage.Function
{
public class SwingHigh : FunctionSimple<double>
{
	private int _instance;
	private ISeries<double> _price;
	private int _strength;
	private int _length;
	
	public SwingHigh(CStudyControl ctx) : base(ctx){}
	public SwingHigh(CStudyControl ctx, int data_stream) : base(ctx, data_stream){}
	
	public int instance { get { return _instance; } set { _instance = value; } }
	public ISeries<double> price { get { return _price; } set { _price = value; } }
	public int strength { get { return _strength; } set { _strength = value; } }
	public int length { get { return _length; } set { _length = value; } }
	
	protected override double CalcBar()
	{
		int idx = 0;
		// The bar position that PivotHigh writes to idx is discarded here; SwingHighBar returns it
		// instead.
		return PublicFunctions.PivotHigh(this, price, length, strength, strength, instance, ref idx);
	}
}
}
