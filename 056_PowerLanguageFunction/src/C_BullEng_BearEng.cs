/*
 * Flags bullish and bearish engulfing candles by comparing each bar with the one before it,
 * against averages of close and body size over Length bars. StartCalc wires one XAverage to closes
 * and one to the body series that CalcBar fills before reading the averages. Outputs go through
 * the two IVar properties, which must be set before calculation; the int result is always 1.
 */
using PowerLanguage;
using PowerLanguage.Function;

namespace PowerLanguage.Function 
{
public class C_BullEng_BearEng : FunctionSeries<int>
{
    private XAverage m_closeAverage;
    private XAverage m_bodyAverage;
    private VariableSeries<double> m_body;
    private VariableSeries<double> m_avgBody;
    private int m_length;
    private IVar<int> m_bullishEngulfing;
    private IVar<int> m_bearishEngulfing;


	public C_BullEng_BearEng(CStudyControl ctx) : base(ctx) 
	{

	}


	public C_BullEng_BearEng(CStudyControl ctx, int data_stream) : base(ctx, data_stream) 
	{

	}


    public int Length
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


    public IVar<int> obullishengulfing
    {
        get
        {
            return m_bullishEngulfing;
        }
        set
        {
            m_bullishEngulfing = value;
        }
    }


    public IVar<int> obearishengulfing
    {
        get
        {
            return m_bearishEngulfing;
        }
        set
        {
            m_bearishEngulfing = value;
        }
    }


	protected override void Create()
	{
		m_closeAverage = new XAverage(this);
		m_bodyAverage = new XAverage(this);
		m_body = new VariableSeries<double>(this);
		m_avgBody = new VariableSeries<double>(this);
	}


	protected override void StartCalc()
	{
		m_closeAverage.Price = Bars.Close;
		m_closeAverage.Length = Length;
		m_bodyAverage.Price = m_body;
		m_bodyAverage.Length = Length;
	}

	protected override int CalcBar()
	{
		double avgClose;
		// The body is written before the average is read, because m_bodyAverage takes m_body as
		// its price.
		m_body.Value = PublicFunctions.Max(Bars.Close[0], Bars.Open[0]) - PublicFunctions.Min(Bars.Close[0], Bars.Open[0]);
		avgClose = m_closeAverage[0];
		m_avgBody.Value = m_bodyAverage[0];
		obullishengulfing.Value = 0;
		obearishengulfing.Value = 0;
		// A prior bar is needed, so the first bar is never flagged.
		if (Bars.CurrentBar > 1)
		{
			// Bullish: close below the average close, and a long white body after a short black
			// one that it covers. The final OR rejects identical bodies: prior open 10 close 9
			// with current open 9 close 10 fails, while close 10.5 passes.
			if (PublicFunctions.DoubleLess(Bars.Close[0], avgClose) && PublicFunctions.DoubleGreater(Bars.Close[0], Bars.Open[0]) && PublicFunctions.DoubleGreater(m_body.Value, m_avgBody.Value) && PublicFunctions.DoubleLess(Bars.Close[1], Bars.Open[1]) && PublicFunctions.DoubleLess(m_body[1], m_avgBody[1]) && PublicFunctions.DoubleGreaterEquals(Bars.Close[0], Bars.Open[1]) && PublicFunctions.DoubleLessEquals(Bars.Open[0], Bars.Close[1]) && (PublicFunctions.DoubleGreater(Bars.Close[0], Bars.Open[1]) || PublicFunctions.DoubleLess(Bars.Open[0], Bars.Close[1])))
			{
				obullishengulfing.Value = 1;
			}
			else
			{
				// Bearish mirror, tried only when the bullish test fails: close above the average
				// close, and a long black body covering a short white one, again with at least one
				// strict edge.
				if (PublicFunctions.DoubleGreater(Bars.Close[0], avgClose) && PublicFunctions.DoubleLess(Bars.Close[0], Bars.Open[0]) && PublicFunctions.DoubleGreater(m_body.Value, m_avgBody.Value) && PublicFunctions.DoubleGreater(Bars.Close[1], Bars.Open[1]) && PublicFunctions.DoubleLess(m_body[1], m_avgBody[1]) && PublicFunctions.DoubleLessEquals(Bars.Close[0], Bars.Open[1]) && PublicFunctions.DoubleGreaterEquals(Bars.Open[0], Bars.Close[1]) && (PublicFunctions.DoubleLess(Bars.Close[0], Bars.Open[1]) || PublicFunctions.DoubleGreater(Bars.Open[0], Bars.Close[1])))
				{
					obearishengulfing.Value = 1;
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
Bullish and Bearish Engufling
}
*/
