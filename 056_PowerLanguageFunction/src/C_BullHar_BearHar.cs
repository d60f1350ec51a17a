/*
 * Flags bullish and bearish harami pairs, where a short body sits inside the previous long body.
 * StartCalc points one XAverage at closes and one at the body series that CalcBar fills. The close
 * average decides direction and the body average decides long versus short. Outputs are written to
 * the two IVar properties, which must be set beforehand; the return value is always 1.
 */
using PowerLanguage;
using PowerLanguage.Function;

namespace PowerLanguage.Function 
{
public class C_BullHar_BearHar : FunctionSeries<double>
{
    private XAverage m_closeAverage;
    private XAverage m_bodyAverage;
    private VariableSeries<double> m_body;
    private VariableSeries<double> m_avgBody;
    private int m_length;
    private IVar<int> m_bullishHarami;
    private IVar<int> m_bearishHarami;


	public C_BullHar_BearHar(CStudyControl ctx) : base(ctx) 
	{

	}


	public C_BullHar_BearHar(CStudyControl ctx, int data_stream) : base(ctx, data_stream) 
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


    public IVar<int> obullishharami
    {
        get
        {
            return m_bullishHarami;
        }
        set
        {
            m_bullishHarami = value;
        }
    }


    public IVar<int> obearishharami
    {
        get
        {
            return m_bearishHarami;
        }
        set
        {
            m_bearishHarami = value;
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
		m_closeAverage.Length = length;
		m_bodyAverage.Price = m_body;
		m_bodyAverage.Length = length;
	}

	protected override double CalcBar()
	{
		double avgClose;
		m_body.Value = PublicFunctions.Max(Bars.Close[0], Bars.Open[0]) - PublicFunctions.Min(Bars.Close[0], Bars.Open[0]);
		avgClose = m_closeAverage[0];
		m_avgBody.Value = m_bodyAverage[0];
		obullishharami.Value = 0;
		obearishharami.Value = 0;
		// At least two bars are needed so offset 1 exists.
		if (Bars.CurrentBar > 1)
		{
			// Bullish: close below the average close, a short white body inside a long black one,
			// and the prior body at least 1.3 times the current. A prior body of 2.6 over a
			// current body of 2 gives exactly 1.3 and passes.
			if (PublicFunctions.DoubleLess(Bars.Close[0], avgClose) && PublicFunctions.DoubleGreater(Bars.Close[0], Bars.Open[0]) && PublicFunctions.DoubleLess(m_body.Value, m_avgBody.Value) && PublicFunctions.DoubleLess(Bars.Close[1], Bars.Open[1]) && PublicFunctions.DoubleGreater(m_body[1], m_avgBody[1]) && PublicFunctions.DoubleLessEquals(Bars.Close[0], Bars.Open[1]) && PublicFunctions.DoubleGreaterEquals(Bars.Open[0], Bars.Close[1]) && PublicFunctions.DoubleGreaterEquals(m_body[1] / m_body.Value, 1.3))
			{
				obullishharami.Value = 1;
			}
			else
			{
				// Bearish mirror, checked only if the bullish test fails: close above the average
				// close, a short black body inside a long white one, with the same 1.3 ratio.
				if (PublicFunctions.DoubleGreater(Bars.Close[0], avgClose) && PublicFunctions.DoubleLess(Bars.Close[0], Bars.Open[0]) && PublicFunctions.DoubleLess(m_body.Value, m_avgBody.Value) && PublicFunctions.DoubleGreater(Bars.Close[1], Bars.Open[1]) && PublicFunctions.DoubleGreater(m_body[1], m_avgBody[1]) && PublicFunctions.DoubleGreaterEquals(Bars.Close[0], Bars.Open[1]) && PublicFunctions.DoubleLessEquals(Bars.Open[0], Bars.Close[1]) && PublicFunctions.DoubleGreaterEquals(m_body[1] / m_body.Value, 1.3))
				{
					obearishharami.Value = 1;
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
Bullish and Bearish Harami pattern detection
}
*/
