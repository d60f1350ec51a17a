/*
 * Returns the exponentially smoothed fast K of a stochastic by running StochasticExp with both
 * smoothing lengths fixed at 3. StartCalc binds StochasticExp's ofastd output to vFastK, so the
 * returned value is that smoothed series and not a raw fast K. The slow output goes into vFastD
 * and is not returned.
 */
using PowerLanguage;
using PowerLanguage.Function;

namespace PowerLanguage.Function
{
public class SlowKCustom : FunctionSeries<double>
{
	private StochasticExp vStochasticExp;
	private VariableSeries<double> vFastK;
	private VariableObject<double> vFastD;
	private ISeries<double> _priceh;
	private ISeries<double> _pricel;
	private ISeries<double> _pricec;
	private int _stochlength;
	
	public SlowKCustom(CStudyControl ctx) : base(ctx){}
	public SlowKCustom(CStudyControl ctx, int data_stream) : base(ctx, data_stream){}
	
	public ISeries<double> priceh { get { return _priceh; } set { _priceh = value; } }
	public ISeries<double> pricel { get { return _pricel; } set { _pricel = value; } }
	public ISeries<double> pricec { get { return _pricec; } set { _pricec = value; } }
	public int stochlength { get { return _stochlength; } set { _stochlength = value; } }
	
	protected override void Create()
	{
		vStochasticExp = new StochasticExp(this);
		vFastK = new VariableSeries<double>(this);
		vFastD = new VariableObject<double>(this);
	}// create
	
	protected override void StartCalc()
	{
		vStochasticExp.priceh = priceh;
		vStochasticExp.pricel = pricel;
		vStochasticExp.pricec = pricec;
		vStochasticExp.stochlength = stochlength;
		vStochasticExp.smoothinglength1 = 3;
		vStochasticExp.smoothinglength2 = 3;
		vStochasticExp.ofastd = vFastK;
		vStochasticExp.oslowd = vFastD;
	}// StartCalc
	
	protected override double CalcBar()
	{
		// This call must run before vFastK is read, because it is what writes this bar's value
		// into vFastK.
		vStochasticExp.Call();
		return vFastK.Value;
	}
}
}
