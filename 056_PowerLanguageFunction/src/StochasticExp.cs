/*
 * Builds an exponentially smoothed stochastic. FastKCustom gives fast K over stochlength bars;
 * XAverage of that over smoothinglength1 gives fast D; and XAverageOrig of fast D over
 * smoothinglength2 gives slow D. Results go into the caller's ofastd and oslowd, which must be set
 * before StartCalc binds the averages to them. The return value is always 1.
 */
using PowerLanguage;
using PowerLanguage.Function;

namespace PowerLanguage.Function
{
public class StochasticExp : FunctionSeries<double>
{
	private FastKCustom vFastKCustom;
	private XAverage vXAvK;
	private XAverageOrig vXAvOrK;
	private VariableSeries<double> vFastK;
	private ISeries<double> _priceh;
	private ISeries<double> _pricel;
	private ISeries<double> _pricec;
	private int _stochlength;
	private int _smoothinglength1;
	private int _smoothinglength2;
	private IVar<double> _ofastd;
	private IVar<double> _oslowd;
	
	public StochasticExp(CStudyControl ctx) : base(ctx){}
	public StochasticExp(CStudyControl ctx, int data_stream) : base(ctx, data_stream){}
	
	public ISeries<double> priceh { get { return _priceh; } set { _priceh = value; } }
	public ISeries<double> pricel { get { return _pricel; } set { _pricel = value; } }
	public ISeries<double> pricec { get { return _pricec; } set { _pricec = value; } }
	public int stochlength { get { return _stochlength; } set { _stochlength = value; } }
	public int smoothinglength1 { get { return _smoothinglength1; } set { _smoothinglength1 = value; } }
	public int smoothinglength2 { get { return _smoothinglength2; } set { _smoothinglength2 = value; } }
	public IVar<double> ofastd { get { return _ofastd; } set { _ofastd = value; } }
	public IVar<double> oslowd { get { return _oslowd; } set { _oslowd = value; } }
	
	protected override void Create()
	{
		vFastKCustom = new FastKCustom(this);
		vXAvK = new XAverage(this);
		vXAvOrK = new XAverageOrig(this);
		vFastK = new VariableSeries<double>(this);
	}// create
	
	protected override void StartCalc()
	{
		vFastKCustom.priceh = priceh;
		vFastKCustom.pricel = pricel;
		vFastKCustom.pricec = pricec;
		vFastKCustom.length = stochlength;
		vXAvK.Price = vFastK;
		vXAvK.Length = smoothinglength1;
		vXAvOrK.price = ofastd;
		vXAvOrK.length = smoothinglength2;
	}// StartCalc
	
	/// <summary>
	/// The order matters: vFastK is written before vXAvK reads it, and ofastd is written before
	/// vXAvOrK reads it, so each average sees this bar's input.
	/// </summary>
	protected override double CalcBar()
	{
		vFastK.Value = vFastKCustom[0];
		ofastd.Value = vXAvK[0];
		oslowd.Value = vXAvOrK[0];
		return 1;
	}
}
}
