/*
 * Returns LinearReg's olrvalue for closing prices over length bars, with target bar tgtbar. The
 * inputs are wired once in StartCalc and the regression runs on each bar.
 */
using PowerLanguage;
using PowerLanguage.Function;

namespace PowerLanguage.Function
{
public class TimeSeriesForecast : FunctionSimple<double>
{
	private LinearReg linearReg;
	private int _length;
	private int _tgtbar;
	
	public TimeSeriesForecast(CStudyControl ctx) : base(ctx){}
	public TimeSeriesForecast(CStudyControl ctx, int data_stream) : base(ctx, data_stream){}
	
	public int length { get { return _length; } set { _length = value; } }
	public int tgtbar { get { return _tgtbar; } set { _tgtbar = value; } }
	
	protected override void Create()
	{
		linearReg = new LinearReg(this);
	}// create
	
	protected override void StartCalc()
	{
		linearReg.price = Bars.Close;
		linearReg.length = length;
		linearReg.tgtbar = tgtbar;
	}// StartCalc
	
	protected override double CalcBar()
	{
		// Call runs before olrvalue is read, so the value returned comes from this bar's
		// regression.
		linearReg.Call();
		return linearReg.olrvalue;
	}
}
}
