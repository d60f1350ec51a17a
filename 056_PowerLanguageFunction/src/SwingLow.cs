/*
 * Returns the price that PublicFunctions.PivotLow reports for price over length bars. It passes
 * strength as both strength arguments and uses instance to select which pivot.
 */
using PowerLanguage;
using PowerLanguage.Function;

namespace PowerLanguage.Function
{
public class SwingLow : FunctionSimple<double>
{
	private int _instance;
	private ISeries<double> _price;
	private int _strength;
	private int _length;
	
	public SwingLow(CStudyControl ctx) : base(ctx){}
	public SwingLow(CStudyControl ctx, int data_stream) : base(ctx, data_stream){}
	
	public int instance { get { return _instance; } set { _instance = value; } }
	public ISeries<double> price { get { return _price; } set { _price = value; } }
	public int strength { get { return _strength; } set { _strength = value; } }
	public int length { get { return _length; } set { _length = value; } }
	
	protected override double CalcBar()
	{
		int idx = 0;
		// The bar position that PivotLow writes to idx is discarded here; SwingLowBar returns it
		// instead.
		return PublicFunctions.PivotLow(this, price, length, strength, strength, instance, ref idx);
	}
}
}
