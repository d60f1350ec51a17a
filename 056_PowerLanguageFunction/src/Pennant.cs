/*
 * Detects a converging consolidation on each bar and then follows it until it breaks out. A bar
 * qualifies when the true-range span over length bars, divided by the average true range, is at or
 * below maxconsolindex, and when regression lines through the highs and the lows are not
 * diverging. On such a bar it fits outer boundary lines, writes their start and end prices into
 * the caller's IVar outputs and returns 1. On later bars it extends those lines by their stored
 * slopes for the projected number of bars and returns 2 or 3 on the first bar that clears them,
 * otherwise -1. The four otl* outputs must be assigned before calculation, since CalcBar writes
 * into them.
 */
using System;
using System.Linq;
using PowerLanguage.Function;

namespace PowerLanguage.Function
{
public class Pennant : FunctionSeries<Int32> 
{
    private HighestFC m_highest;
    private LowestFC m_lowest;
    private LinearReg m_linreghigh;
    private LinearReg m_linreglow;
    private VariableObject<Double> m_hislope;
    private VariableObject<Double> m_loslope;
    private VariableObject<Double> m_projbars;
    private VariableObject<Double> m_barssince;
    private VariableObject<bool> m_breakout;
    private Int32 m_length;
    private Double m_maxconsolindex;
    private Int32 m_barspast;
    private IVar<double> m_otlhistartpr;
    private IVar<double> m_otlhiendpr;
    private IVar<double> m_otllostartpr;
    private IVar<double> m_otlloendpr;

	public Pennant(CStudyControl ctx): base( ctx) 
	{
	}

    public Pennant( CStudyControl ctx, Int32 data_stream) : base(ctx, data_stream)
	{
	}

	///////////////////////////////////////////////////////////
	//  Properties:                                          
	///////////////////////////////////////////////////////////
    public Int32 length 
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

    public Double maxconsolindex 
	{
		get 
		{ 
			return m_maxconsolindex;
		}
		set 
		{ 
			m_maxconsolindex = value;
		}
	}

    public Int32 barspast 
	{
		get 
		{ 
			return m_barspast;
		}
		set 
		{ 
			m_barspast = value;
		}
	}

    public IVar<double> otlhistartpr 
    {
        get { return m_otlhistartpr; }
        set { m_otlhistartpr = value; }
    }

    public IVar<double> otlhiendpr 
    {
        get { return m_otlhiendpr; }
        set { m_otlhiendpr = value; }
    }

    public IVar<double> otllostartpr 
    {
        get { return m_otllostartpr; }
        set { m_otllostartpr = value; }
    }

    public IVar<double> otlloendpr 
    {
        get { return m_otlloendpr; }
        set { m_otlloendpr = value; }
    }

    protected override void Create() 
	{
		m_highest = new HighestFC(this);
		m_lowest = new LowestFC(this);
		m_linreghigh = new LinearReg(this);
		m_linreglow = new LinearReg(this);
		m_hislope = new VariableObject<Double>(this);
		m_loslope = new VariableObject<Double>(this);
		m_projbars = new VariableObject<Double>(this);
		m_barssince = new VariableObject<Double>(this);
		m_breakout = new VariableObject<bool>(this);
	}

    protected override void StartCalc() 
	{
		m_highest.pricevalue = _TrueHigh.TrueHighSeries( Bars );
		m_highest.len = length;
		m_lowest.pricevalue = _TrueLow.TrueLowSeries( Bars );
		m_lowest.len = length;
        m_linreghigh.price = Bars.High;
		m_linreghigh.length = length;
		m_linreghigh.tgtbar = 0;
        m_linreglow.price = Bars.Low;
		m_linreglow.length = length;
		m_linreglow.tgtbar = 0;
		// Starting the counter far above any bar count projected so far keeps the line-extension
		// branch idle until the first pattern resets the counter to 0.
		m_barssince.DefaultValue = 1000000;

	}

    protected override int CalcBar()
	{
		Int32 IDReturn = -1;
		Double AVT = AvgTrueRange.AverageTrueRange( this, length);
		// Consolidation index: the true high-low span over length bars measured in average true
		// ranges. For example, a span of 6 with an ATR of 2 gives 3, which qualifies when
		// maxconsolindex is 4. A zero ATR sets the index just above the limit, so that bar counts
		// as no pattern.
		Double CI = ( AVT > 0 ? ( m_highest[0] - m_lowest[0] ) / AVT : maxconsolindex +1 ); 
		Int32 LM1 = length- 1;
		if ( CI <= maxconsolindex )
		{
			m_linreghigh.Call();
			m_linreglow.Call();
			// A non-negative difference means the lows rise at least as fast as the highs, so the
			// two lines converge or run parallel; diverging lines never form a pattern.
			Double SDEL = m_linreglow.olrslope - m_linreghigh.olrslope;
			if ( SDEL >= 0 )
			{
				Double HIP = 0;
				Double LOP = 0;
				// The regression x coordinate is LM1 - Cnt, so the current bar (Cnt 0) sits at x =
				// LM1 and the oldest bar at x = 0. HIP becomes the furthest any high lies above
				// the high line, and LOP the furthest any low lies below the low line. Both start
				// at 0, so the boundary lines are never moved inward.
				for(Int32 Cnt = 0; Cnt <= LM1; Cnt++)
				{
                    Double DIFH = Bars.High[Cnt] - (m_linreghigh.olrintercept + m_linreghigh.olrslope * (LM1 - Cnt));
                    Double DIFL = (-1) * (Bars.Low[Cnt] - (m_linreglow.olrintercept + m_linreglow.olrslope * (LM1 - Cnt)));
					if ( DIFH > HIP )
						HIP = DIFH;
					if ( DIFL > LOP )
						LOP = DIFL;
				}
				// Start prices are the intercepts at the oldest bar and end prices are the
				// regression values at the current bar (tgtbar 0), each pushed outward by HIP or
				// LOP.
				otlhistartpr.Value = m_linreghigh.olrintercept + HIP;
				otlhiendpr.Value = m_linreghigh.olrvalue + HIP;
				otllostartpr.Value = m_linreglow.olrintercept - LOP;
				otlloendpr.Value = m_linreglow.olrvalue - LOP;
				m_hislope.Value = m_linreghigh.olrslope;
				m_loslope.Value = m_linreglow.olrslope;
				// Bars until the two lines meet equals the current gap divided by how fast it
				// closes, capped at barspast. For example, a gap of 3 closing by 0.5 per bar gives
				// 6, and with barspast 10 the result is 6. Parallel lines (SDEL 0) fall back to
				// barspast.
				m_projbars.Value = ( SDEL > 0 ? PublicFunctions.Min( (Double)barspast, (otlhiendpr.Value - otlloendpr.Value) / SDEL ) : barspast );
				IDReturn = 1;
			}
		}
		if ( IDReturn == 1 ) 
		{
			m_barssince.Value = 0;
			m_breakout.Value = false;
		}
		else
		{
			m_barssince.Value = m_barssince.Value + 1;
			if ( m_barssince.Value <= m_projbars.Value )
			{
				// Extends each line from its start at x = LM1 + bars since the pattern; with
				// length 10 and two bars elapsed, x is 11.
				otlhiendpr.Value = otlhistartpr.Value + m_hislope.Value * (LM1 + m_barssince.Value);
				otlloendpr.Value = otllostartpr.Value + m_loslope.Value * (LM1 + m_barssince.Value);
				// Only the first breakout after a pattern is reported; the flag is cleared only
				// when a new pattern is found.
				if ( ! m_breakout.Value )
				{
					// Upward breakout: the high is above the upper line and the low is above the
					// lower line.
					if ( Bars.High.GetValue( 0) > otlhiendpr.Value && Bars.Low.GetValue( 0) > otlloendpr.Value )
					{
						m_breakout.Value = true;
						IDReturn = 2;
					}
					else if ( Bars.Low.GetValue( 0) < otlloendpr.Value && Bars.High.GetValue( 0) < otlhiendpr.Value )
					{
						m_breakout.Value = true;
						IDReturn = 3;
					}
				}
			}
			else
			{
				// Once the projection has run out, the end prices are zeroed and no more breakouts
				// are checked until a new pattern appears.
				otlhiendpr.Value = 0;
				otlloendpr.Value = 0;
			}
		}
		return IDReturn;
	}

}
}
