/*
 * On each bar, returns PublicFunctions.StandardError of price over the last length bars, and keeps
 * no state of its own between calls.
 */
using PowerLanguage;
using PowerLanguage.Function;

namespace PowerLanguage.Function
{
public class StdError : FunctionSimple<double>
{
	private ISeries<double> _price;
	private int _length;
	
	public StdError(CStudyControl ctx) : base(ctx){}
	public StdError(CStudyControl ctx, int data_stream) : base(ctx, data_stream){}
	
	public ISeries<double> price { get { return _price; } set { _price = value; } }
	public int length { get { return _length; } set { _length = value; } }
	
	protected override double CalcBar()
	{
		return PublicFunctions.StandardError(price, length);
	}
}
}
