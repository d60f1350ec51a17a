/*
 * Flags three-candle runs: three long white candles climbing with short upper shadows, or the
 * falling mirror with short lower shadows. StartCalc points the body average at the body series
 * and turns percent into a fraction. CalcBar then fills the per-bar series and tests the last
 * three bars. Results go out through the two IVar properties, which must be assigned before
 * calculation because CalcBar writes to them; the returned value is always 1.
 */
using PowerLanguage;
using PowerLanguage.Function;

namespace PowerLanguage.Function 
{
public class C_3WhSolds_3BlkCrows : FunctionSeries<double>
{
    /// <summary>
    /// Averages m_body over length bars; each bar's value is copied into m_avgBody so older
    /// averages can be read by offset.
    /// </summary>
    private XAverage m_bodyAverage;
    private VariableSeries<double> m_body;
    private VariableSeries<double> m_avgBody;
    private VariableSeries<double> m_upperShadow;
    private VariableSeries<double> m_lowerShadow;
    private VariableSeries<double> m_range;
    /// <summary>
    /// Fraction form of percent, set in StartCalc; percent 20 gives 0.2.
    /// </summary>
    private double m_percentFactor;
    private int m_length;
    private double m_percent;
    private IVar<int> m_whiteSoldiers;
    private IVar<int> m_blackCrows;


	public C_3WhSolds_3BlkCrows(CStudyControl ctx) : base(ctx) 
	{

	}


	public C_3WhSolds_3BlkCrows(CStudyControl ctx, int data_stream) : base(ctx, data_stream) 
	{

	}


    public int length
    {
        get
        {
            return m_length;
        }
        set
        {
            m_length = value;
        }
    }


    public double percent
    {
        get
        {
            return m_percent;
        }
        set
        {
            m_percent = value;
        }
    }


    public IVar<int> o3whitesoldiers
    {
        get
        {
            return m_whiteSoldiers;
        }
        set
        {
            m_whiteSoldiers = value;
        }
    }


    public IVar<int> o3blackcrows
    {
        get
        {
            return m_blackCrows;
        }
        set
        {
            m_blackCrows = value;
        }
    }


	protected override void Create()
	{
		m_bodyAverage = new XAverage(this);
		m_body = new VariableSeries<double>(this);
		m_avgBody = new VariableSeries<double>(this);
		m_upperShadow = new VariableSeries<double>(this);
		m_lowerShadow = new VariableSeries<double>(this);
		m_range = new VariableSeries<double>(this);
	}


	protected override void StartCalc()
	{
		m_bodyAverage.Price = m_body;
		m_bodyAverage.Length = this.length;
		m_percentFactor = this.percent * 0.01;
	}

	protected override double CalcBar()
	{
		double bodyTop;
		double bodyBottom;
		bodyTop = PublicFunctions.Max(Bars.Close[0], Bars.Open[0]);
		bodyBottom = PublicFunctions.Min(Bars.Close[0], Bars.Open[0]);
		// The body is the distance between open and close whichever is higher, so white and black
		// candles both give a non-negative size.
		m_body.Value = bodyTop - bodyBottom;
		m_avgBody.Value = m_bodyAverage[0];
		m_upperShadow.Value = Bars.High[0] - bodyTop;
		m_lowerShadow.Value = bodyBottom - Bars.Low[0];
		m_range.Value = Bars.High[0] - Bars.Low[0];
		// Both flags are cleared first, so a flag reads 1 only on the bar that completes the
		// pattern.
		o3whitesoldiers.Value = 0;
		o3blackcrows.Value = 0;
		// CurrentBar must exceed 2 so offsets 1 and 2 exist, and each of the three bodies must
		// exceed its own bar's average body.
		if (Bars.CurrentBar > 2 && (PublicFunctions.DoubleGreater(m_body.Value, m_avgBody.Value) && PublicFunctions.DoubleGreater(m_body[1], m_avgBody[1]) && PublicFunctions.DoubleGreater(m_body[2], m_avgBody[2])))
		{
			// Three white candles, each closing higher and opening inside the prior body. Opens 9,
			// 9.5, 10.5 with closes 10, 11, 12 pass, since 10.5 lies between 9.5 and 11. Each
			// upper shadow divided by range must also stay below m_percentFactor.
			if (PublicFunctions.DoubleGreater(Bars.Close[0], Bars.Open[0]) && PublicFunctions.DoubleGreater(Bars.Close[1], Bars.Open[1]) && PublicFunctions.DoubleGreater(Bars.Close[2], Bars.Open[2]) && PublicFunctions.DoubleGreater(Bars.Close[0], Bars.Close[1]) && PublicFunctions.DoubleGreater(Bars.Close[1], Bars.Close[2]) && PublicFunctions.DoubleLess(Bars.Open[0], Bars.Close[1]) && PublicFunctions.DoubleGreater(Bars.Open[0], Bars.Open[1]) && PublicFunctions.DoubleLess(Bars.Open[1], Bars.Close[2]) && PublicFunctions.DoubleGreater(Bars.Open[1], Bars.Open[2]) && PublicFunctions.DoubleLess(m_upperShadow.Value / m_range.Value, m_percentFactor) && PublicFunctions.DoubleLess(m_upperShadow[1] / m_range[1], m_percentFactor) && PublicFunctions.DoubleLess(m_upperShadow[2] / m_range[2], m_percentFactor))
			{
				o3whitesoldiers.Value = 1;
			}
			else
			{
				// Mirror test, reached only when the white run fails: three black candles closing
				// lower, each opening inside the prior body, with lower shadows below the same
				// fraction of range.
				if (PublicFunctions.DoubleLess(Bars.Close[0], Bars.Open[0]) && PublicFunctions.DoubleLess(Bars.Close[1], Bars.Open[1]) && PublicFunctions.DoubleLess(Bars.Close[2], Bars.Open[2]) && PublicFunctions.DoubleLess(Bars.Close[0], Bars.Close[1]) && PublicFunctions.DoubleLess(Bars.Close[1], Bars.Close[2]) && PublicFunctions.DoubleGreater(Bars.Open[0], Bars.Close[1]) && PublicFunctions.DoubleLess(Bars.Open[0], Bars.Open[1]) && PublicFunctions.DoubleGreater(Bars.Open[1], Bars.Close[2]) && PublicFunctions.DoubleLess(Bars.Open[1], Bars.Open[2]) && PublicFunctions.DoubleLess(m_lowerShadow.Value / m_range.Value, m_percentFactor) && PublicFunctions.DoubleLess(m_lowerShadow[1] / m_range[1], m_percentFactor) && PublicFunctions.DoubleLess(m_lowerShadow[2] / m_range[2], m_percentFactor))
				{
					o3blackcrows.Value = 1;
				}
			}
		}
		return 1;
	}

}
}
/*
$PropertyDescription$
{
3 White Soldiers/Black Crows
}
*/
