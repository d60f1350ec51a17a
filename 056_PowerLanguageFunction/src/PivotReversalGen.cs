/*
 * Keeps a stack of pivot prices, bar numbers and times in three parallel arrays that grow downward
 * from slot 1000. The stack holds highs when hilo is 1 and lows when hilo is -1. Each bar walks
 * from the newest pivot toward older ones while the price lies beyond them, checking each passed
 * pivot's right and left strength against minrstren, maxrstren and lrfactor. The first pivot that
 * qualifies fills the IVar outputs and makes the function return 1, and every qualifying pivot can
 * be drawn as a line. At the first pivot not passed, the current bar is pushed as the new newest
 * pivot; the result is 0 when nothing qualifies.
 */
using System;
using System.Drawing;
using PowerLanguage.Function;

namespace PowerLanguage.Function
{
public class PivotReversalGen : FunctionSeries<Int32> 
{
    private ISeries<Double> m_price;
    private VariableObject<Int32> m_startidx;
    private VariableObject<Int32> m_endidx;
    private ITrendLineObject m_trendline;
    private ArraySimple<Double> m_pivotprices;
    private ArraySimple<Double> m_pivotbars;
    private ArraySimple<DateTime> m_pivottimes;
    private Double m_minrstren;
    private Double m_maxrstren;
    private Double m_lrfactor;
    private Int32 m_hilo;
    private bool m_drawlines;
    private Color m_linescolor;
    private IVar<double> m_opivotprice;
    private IVar<double> m_opivotrstren;
    private IVar<double> m_opivotlstren;

	public PivotReversalGen(CStudyControl ctx): base( ctx) 
	{
	}

    public PivotReversalGen( CStudyControl ctx, Int32 data_stream) : base(ctx, data_stream)
	{
	}

	///////////////////////////////////////////////////////////
	//  Properties:                                          
	///////////////////////////////////////////////////////////
    public Double minrstren 
	{
		get 
		{ 
			return m_minrstren;
		}
		set 
		{ 
			m_minrstren = value;
		}
	}

    public Double maxrstren 
	{
		get 
		{ 
			return m_maxrstren;
		}
		set 
		{ 
			m_maxrstren = value;
		}
	}

    public Double lrfactor 
	{
		get 
		{ 
			return m_lrfactor;
		}
		set 
		{ 
			m_lrfactor = value;
		}
	}

    public Int32 hilo 
	{
		get 
		{ 
			return m_hilo;
		}
		set 
		{ 
			m_hilo = value;
		}
	}

    public bool drawlines 
	{
		get 
		{ 
			return m_drawlines;
		}
		set 
		{ 
			m_drawlines = value;
		}
	}

    public Color linescolor 
	{
		get 
		{ 
			return m_linescolor;
		}
		set 
		{ 
			m_linescolor = value;
		}
	}

    public IVar<double> opivotprice 
    {
        get { return m_opivotprice; }
        set { m_opivotprice = value; }
    }

    public IVar<double> opivotrstren 
    {
        get { return m_opivotrstren; }
        set { m_opivotrstren = value; }
    }

    public IVar<double> opivotlstren 
    {
        get { return m_opivotlstren; }
        set { m_opivotlstren = value; }
    }

    protected override void Create() 
	{
        // StartCalc replaces this with Bars.High or Bars.Low according to hilo.
        m_price = new VariableObject<Double>(this);
        m_startidx = new VariableObject<Int32>( this);
        m_endidx = new VariableObject<Int32>( this);
        // Slot 1001 holds a sentinel and new pivots are written at decreasing indexes below 1000.
        m_pivotprices = new ArraySimple<Double>( this, 1002);
        m_pivotbars = new ArraySimple<Double>( this, 1002);
        m_pivottimes = new ArraySimple<DateTime>( this, 1002);
	}

    protected override void StartCalc() 
	{
        m_pivottimes.DefaultValue = DateTime.MinValue;
        // Only 1 and -1 are accepted; any other hilo value throws before any bar is calculated.
        switch ( hilo )
        {
        case 1:
            m_price = Bars.High; 
            break;
        case (-1):
            m_price = Bars.Low; 
            break;
        default:
            throw new ApplicationException("Invalid 'hilo' value. Should be 1 or -1.");
        }
        // The sentinel is scaled by hilo, so for prices below 10000000 in magnitude the comparison
        // fails at slot 1001 and the walk stops there.
        m_pivotprices[0].Set( 1001, hilo * 10000000 );
        m_pivotprices[0].Set( 1000, m_price.Value ); 
        m_pivotbars[0].Set( 1000, 1 ); 
        m_pivottimes[0].Set( 1000, Bars.Time[0] ); 
        m_startidx.Value = 1000; 
        m_endidx.Value = 1001; 
	}

    protected override int CalcBar()
	{
		Int32 CB = Bars.CurrentBar;
		Int32 FirstPivot = 0;
		Int32 IDReturn = 0;
		Int32 SI = 0;
        for( SI = m_startidx.Value; SI <= m_endidx.Value ; SI ++ )
		{
			Int32 SIP1 = SI+1;
			Int32 SIM1 = SI+-1;
            // Multiplying both sides by hilo turns "above a high" and "below a low" into one test.
            // For example, with hilo -1, a price of 95 against a pivot at 100 gives -95 > -100,
            // which is true.
            if (hilo*m_price.Value > hilo*m_pivotprices[0][SI])
			{
				// RS1 counts the bars between the pivot and the current bar, and RS2 counts the
				// bars between the pivot and the next older pivot. For example, CB 20, a pivot at
				// bar 14 and an older one at bar 8 give RS1 5 and RS2 5.
				Double RS1 = CB - m_pivotbars[0][SI] - 1;
				Double RS2 = m_pivotbars[0][SI] - m_pivotbars[0][SIP1] - 1;
				// With a positive lrfactor the left side must exceed RS1 times lrfactor (RS1 5 and
				// factor 2 need RS2 above 10); otherwise it only needs minrstren.
				if ( RS1 >= minrstren && RS1 <= maxrstren && 
					( lrfactor > 0 && RS2 > RS1*lrfactor || lrfactor <= 0 && RS2 >= minrstren ) ) 
				{
					FirstPivot = FirstPivot+1;
					// Outputs come only from the newest qualifying pivot; older ones passed in the
					// same bar are still drawn.
					if ( FirstPivot == 1 )
					{
                        opivotprice.Value = m_pivotprices[0][SI];
                        opivotrstren.Value = RS1;
                        opivotlstren.Value = RS2;
						IDReturn = 1;
					}					
					if(drawlines)
                    {
                        // Draws a horizontal segment at the pivot price from the pivot's time to
                        // the current bar.
                        m_trendline = DrwTrendLine.Create(new ChartPoint(m_pivottimes[0][SI], m_pivotprices[0][SI]), new ChartPoint(Bars.Time[0], m_pivotprices[0][SI]));
                        m_trendline.Color = linescolor;
                        m_trendline.ExtLeft = false;
                        m_trendline.ExtRight = false;
                    }
				}
			}
			else 
			{
                // The current bar goes one slot below the first pivot it did not pass and becomes
                // the newest pivot, so any passed pivots between are dropped from the stack.
                m_pivotprices[0].Set( SIM1, m_price.Value );
                m_pivotbars[0].Set( SIM1, CB );
                m_pivottimes[0].Set( SIM1, Bars.Time[0] );
				m_startidx.Value = SIM1;
                // Jumping SI to the end index makes the loop finish after its increment.
                SI = m_endidx.Value;
			}
		}
		return IDReturn;
	}

}
}
