/*
 * Flags morning and evening doji stars over three bars: a long first candle, a doji whose body
 * gaps away from it, and an opposite-colored third candle that reaches back past the first body's
 * edge. CalcBar stores body top, bottom, size, average and range as series so values from two bars
 * back can be read. StartCalc only wires the body average to length bars. Outputs go to the two
 * IVar properties, which must be set first, and CalcBar always returns 1.
 */
using PowerLanguage;
using PowerLanguage.Function;

namespace PowerLanguage.Function 
{
public class C_MornDoji_EveDoji : FunctionSeries<double>
{
    private XAverage m_bodyAverage;
    /// <summary>
    /// Body top and bottom are series rather than locals because the tests compare them across
    /// bars.
    /// </summary>
    private VariableSeries<double> m_bodyTop;
    private VariableSeries<double> m_bodyBottom;
    private VariableSeries<double> m_body;
    private VariableSeries<double> m_avgBody;
    private VariableSeries<double> m_range;
    private int m_length;
    private double m_percent;
    private IVar<int> m_morningDojiStar;
    private IVar<int> m_eveningDojiStar;


	public C_MornDoji_EveDoji(CStudyControl ctx) : base(ctx) 
	{

	}


	public C_MornDoji_EveDoji(CStudyControl ctx, int data_stream) : base(ctx, data_stream) 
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


    public IVar<int> omorningdojistar
    {
        get
        {
            return m_morningDojiStar;
        }
        set
        {
            m_morningDojiStar = value;
        }
    }


    public IVar<int> oeveningdojistar
    {
        get
        {
            return m_eveningDojiStar;
        }
        set
        {
            m_eveningDojiStar = value;
        }
    }


	protected override void Create()
	{
		m_bodyAverage = new XAverage(this);
		m_bodyTop = new VariableSeries<double>(this);
		m_bodyBottom = new VariableSeries<double>(this);
		m_body = new VariableSeries<double>(this);
		m_avgBody = new VariableSeries<double>(this);
		m_range = new VariableSeries<double>(this);
	}


	protected override void StartCalc()
	{
		m_bodyAverage.Price = m_body;
		m_bodyAverage.Length = length;
	}

	protected override double CalcBar()
	{
		m_bodyTop.Value = PublicFunctions.Max(Bars.Close[0], Bars.Open[0]);
		m_bodyBottom.Value = PublicFunctions.Min(Bars.Close[0], Bars.Open[0]);
		m_body.Value = m_bodyTop.Value - m_bodyBottom.Value;
		m_avgBody.Value = m_bodyAverage[0];
		m_range.Value = Bars.High[0] - Bars.Low[0];
		omorningdojistar.Value = 0;
		oeveningdojistar.Value = 0;
		// CurrentBar must exceed 2 so offsets 1 and 2 exist.
		if (Bars.CurrentBar > 2)
		{
			// Morning: bar 2 is black with an above-average body, and bar 1's body top is below
			// bar 2's body bottom. Bar 1's body is at most percent of its range, so percent 10
			// with range 2 allows 0.2. Bar 0 is white with its body top above bar 2's body bottom.
			if (PublicFunctions.DoubleLess(Bars.Close[2], Bars.Open[2]) && PublicFunctions.DoubleGreater(m_body[2], m_avgBody[2]) && PublicFunctions.DoubleLess(m_bodyTop[1], m_bodyBottom[2]) && PublicFunctions.DoubleLessEquals(m_body[1], m_range[1] * percent * 0.01) && PublicFunctions.DoubleGreater(Bars.Close[0], Bars.Open[0]) && PublicFunctions.DoubleGreater(m_bodyTop.Value, m_bodyBottom[2]))
			{
				omorningdojistar.Value = 1;
			}
			else
			{
				// Evening mirror, tried only when the morning test fails: bar 2 is a long white
				// candle, bar 1 a doji gapping above it, and bar 0 a black candle with its body
				// bottom below bar 2's body top.
				if (PublicFunctions.DoubleGreater(Bars.Close[2], Bars.Open[2]) && PublicFunctions.DoubleGreater(m_body[2], m_avgBody[2]) && PublicFunctions.DoubleGreater(m_bodyBottom[1], m_bodyTop[2]) && PublicFunctions.DoubleLessEquals(m_body[1], m_range[1] * percent * 0.01) && PublicFunctions.DoubleLess(Bars.Close[0], Bars.Open[0]) && PublicFunctions.DoubleLess(m_bodyBottom.Value, m_bodyTop[2]))
				{
					oeveningdojistar.Value = 1;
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
Morning Doji Star / Evening Doji Star
}
*/
