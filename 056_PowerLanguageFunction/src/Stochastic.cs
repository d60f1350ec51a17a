/*
 * Computes stochastic fast K, fast D, slow K and slow D, and writes them into four IVar outputs
 * supplied by the caller. It returns 1, or -1 on any bar where a range denominator was not
 * positive. Fast K is (close - lowest low) / (highest high - lowest low) * 100 over stochlength
 * bars. With smoothingtype 1, fast D is a ratio of averaged numerators and denominators, with a
 * warm-up rule for the first bars; with smoothingtype 2 it uses exponential averages. Slow K
 * always copies fast D.
 */
using PowerLanguage;
using PowerLanguage.Function;

namespace PowerLanguage.Function
{
public class Stochastic : FunctionSeries<double>
{
	private Cum vCumK;
	private Cum vCumD;
	private Cum D1;
	private XAverage vXAvDK;
	private XAverageOrig vXAvOrDK;
	private VariableSeries<double> vK_val;
	private VariableSeries<double> vD_val;
	private ISeries<double> _priceh;
	private ISeries<double> _pricel;
	private ISeries<double> _pricec;
	private int _stochlength;
	private int _length1;
	private int _length2;
	private int _smoothingtype;
	private IVar<double> _ofastk;
	private IVar<double> _ofastd;
	private IVar<double> _oslowk;
	private IVar<double> _oslowd;
	
	public Stochastic(CStudyControl ctx) : base(ctx){}
	public Stochastic(CStudyControl ctx, int data_stream) : base(ctx, data_stream){}
	
	public ISeries<double> priceh { get { return _priceh; } set { _priceh = value; } }
	public ISeries<double> pricel { get { return _pricel; } set { _pricel = value; } }
	public ISeries<double> pricec { get { return _pricec; } set { _pricec = value; } }
	public int stochlength { get { return _stochlength; } set { _stochlength = value; } }
	public int length1 { get { return _length1; } set { _length1 = value; } }
	public int length2 { get { return _length2; } set { _length2 = value; } }
	public int smoothingtype { get { return _smoothingtype; } set { _smoothingtype = value; } }
	public IVar<double> ofastk { get { return _ofastk; } set { _ofastk = value; } }
	public IVar<double> ofastd { get { return _ofastd; } set { _ofastd = value; } }
	public IVar<double> oslowk { get { return _oslowk; } set { _oslowk = value; } }
	public IVar<double> oslowd { get { return _oslowd; } set { _oslowd = value; } }
	
	protected override void Create()
	{
		vCumK = new Cum(this);
		vCumD = new Cum(this);
		D1 = new Cum(this);
		vXAvDK = new XAverage(this);
		vXAvOrDK = new XAverageOrig(this);
		vK_val = new VariableSeries<double>(this);
		vD_val = new VariableSeries<double>(this);
	}// create
	
	/// <summary>
	/// The outputs must be assigned before this runs, because the averaging helpers are bound to
	/// them here.
	/// </summary>
	protected override void StartCalc()
	{
		vCumK.price = vK_val;
		vCumD.price = vD_val;
		D1.price = ofastd;
		vXAvDK.Price = ofastk;
		vXAvDK.Length = length1;
		vXAvOrDK.price = ofastd;
		vXAvOrDK.length = length2;
	}// StartCalc
	
	protected override double CalcBar()
	{
		double val = 1;
		double Lowest_P = PublicFunctions.Lowest(pricel, stochlength);
		double Highest_P = PublicFunctions.Highest(priceh, stochlength);
		vK_val.Value = pricec.Value - Lowest_P;
		vD_val.Value = Highest_P - Lowest_P;
		if (PublicFunctions.DoubleGreater(vD_val.Value, 0))
		{
			ofastk.Value = vK_val.Value / vD_val.Value * 100;
		}
		else
		{ 
			ofastk.Value = 0;
			val = -1;
		}
		if (smoothingtype == 1)
		{
			int RemainLen = (length1 - Bars.CurrentBar);
			double sumK, sumD;
			
			// Before length1 bars exist, the missing bars are filled with the first bar's value.
			// For example, with length1 3 on bar 1, RemainLen is 2 and sumK = (vCumK[0] + 2 *
			// vK_val[0]) / 3.
			if (RemainLen > 0 && 0 < Bars.CurrentBar)
			{
				sumK = (vCumK[0] + RemainLen * vK_val[Bars.CurrentBar - 1]) / length1;
				sumD = (vCumD[0] + RemainLen * vD_val[Bars.CurrentBar - 1]) / length1;
			}
			else
			{
				sumK = PublicFunctions.Average(vK_val, length1);
				sumD = PublicFunctions.Average(vD_val, length1);
			}
			if (PublicFunctions.DoubleGreater(sumD, 0))
			{
				ofastd.Value = sumK / sumD * 100;
			}
			else
			{
				ofastd.Value = 0;
				val = -1;
			}
			int smd = (length2 - Bars.CurrentBar);
			// Slow D uses the same warm-up padding, with length2 and the first bar's fast D.
			if (smd > 0 && 0 < Bars.CurrentBar) oslowd.Value = (D1[0] + smd * ofastd[Bars.CurrentBar - 1]) / length2;
			else oslowd.Value = PublicFunctions.Average(ofastd, length2);
		}
		else if (smoothingtype == 2)
		{
			// These averages read ofastk and ofastd as written earlier on this bar, so ofastk must
			// be set first. Any other smoothingtype leaves fast D and slow D unwritten.
			ofastd.Value = vXAvDK[0];
			oslowd.Value = vXAvOrDK[0];
		}
		oslowk.Value = ofastd.Value;
		return val;
	}
}
}
