/*
 * Flags a small-bodied candle with a long lower shadow: a hammer when it closes below the average
 * close, a hanging man when it closes above it. StartCalc sets up averages of close and body over
 * length bars. CalcBar tests only the current bar, so it has no bar-count guard. Results go to the
 * two IVar properties, which must be assigned first; the return value is always 1.
 */
using PowerLanguage;
using PowerLanguage.Function;

namespace PowerLanguage.Function 
{
public class C_Hammer_HangingMan : FunctionSeries<double>
{
    private XAverage m_closeAverage;
    private XAverage m_bodyAverage;
    private VariableSeries<double> m_body;
    private int m_length;
    private double m_factor;
    private IVar<int> m_hammer;
    private IVar<int> m_hangingMan;


	public C_Hammer_HangingMan(CStudyControl ctx) : base(ctx) 
	{

	}


	public C_Hammer_HangingMan(CStudyControl ctx, int data_stream) : base(ctx, data_stream) 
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


    public double factor
    {
        get
        {
            return m_factor;
        }
        set
        {
            m_factor = value;
        }
    }


    public IVar<int> ohammer
    {
        get
        {
            return m_hammer;
        }
        set
        {
            m_hammer = value;
        }
    }


    public IVar<int> ohangingman
    {
        get
        {
            return m_hangingMan;
        }
        set
        {
            m_hangingMan = value;
        }
    }


	protected override void Create()
	{
		m_closeAverage = new XAverage(this);
		m_bodyAverage = new XAverage(this);
		m_body = new VariableSeries<double>(this);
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
		double bodyTop, bodyBottom, avgClose, avgBody;
		bodyTop = PublicFunctions.Max(Bars.Close[0], Bars.Open[0]);
		bodyBottom = PublicFunctions.Min(Bars.Close[0], Bars.Open[0]);
		m_body.Value = bodyTop - bodyBottom;
		avgClose = m_closeAverage[0];
		avgBody = m_bodyAverage[0];
		ohammer.Value = 0;
		ohangingman.Value = 0;
		// Shape test: the body is nonzero but below average, and its bottom is above the median
		// price. The lower shadow must exceed factor times the body and the upper shadow must be
		// under one body; factor 2 with body 1 needs a lower shadow above 2.
		if (PublicFunctions.DoubleLess(m_body.Value, avgBody) && PublicFunctions.DoubleGreater(m_body.Value, 0) && PublicFunctions.DoubleGreater(bodyBottom, _MedianPrice.MedianPrice(Bars, 0)) && PublicFunctions.DoubleGreater(bodyBottom - Bars.Low[0], factor * m_body.Value) && PublicFunctions.DoubleLess(Bars.High[0] - bodyTop, m_body.Value))
		{
			if (PublicFunctions.DoubleLess(Bars.Close[0], avgClose))
			{
				ohammer.Value = 1;
			}
			else
			{
				// A close exactly equal to the average close sets neither flag.
				if (PublicFunctions.DoubleGreater(Bars.Close[0], avgClose))
				{
					ohangingman.Value = 1;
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
Hammer or Hangingman detection
}
*/
