/*
 * Returns the price that PublicFunctions.PivotHigh finds on each bar for the given price series,
 * lookback length, left and right strengths and instance, passing all five settings through
 * unchanged. The integer that the call writes to its ref argument is dropped here; PivotHighVSBar
 * returns that integer instead.
 */
using System;
using PowerLanguage.Function;

namespace PowerLanguage.Function
{
public class PivotHighVS : FunctionSimple<Double> 
{
    private Int32 m_instance;
    private ISeries<Double> m_price;
    private Int32 m_leftstrength;
    private Int32 m_rightstrength;
    private Int32 m_length;

	public PivotHighVS(CStudyControl ctx): base( ctx) 
	{
	}

    public PivotHighVS( CStudyControl ctx, Int32 data_stream) : base(ctx, data_stream)
	{
	}

	///////////////////////////////////////////////////////////
	//  Properties:                                          
	///////////////////////////////////////////////////////////
    public Int32 instance 
	{
		get 
		{ 
			return m_instance;
		}
		set 
		{ 
			m_instance = value;
		}
	}

    public ISeries<Double> price 
	{
		get 
		{ 
			return m_price;
		}
		set 
		{ 
			m_price = value;
		}
	}

    public Int32 leftstrength 
	{
		get 
		{ 
			return m_leftstrength;
		}
		set 
		{ 
			m_leftstrength = value;
		}
	}

    public Int32 rightstrength 
	{
		get 
		{ 
			return m_rightstrength;
		}
		set 
		{ 
			m_rightstrength = value;
		}
	}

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

    protected override double CalcBar()
	{
		// Receives the integer ref output of PivotHigh, which only the bar variant of this
		// function returns.
		Int32 PHCR = 0;
		return PublicFunctions.PivotHigh( this, price, length, leftstrength, rightstrength, instance, ref PHCR );
	}

}
}
