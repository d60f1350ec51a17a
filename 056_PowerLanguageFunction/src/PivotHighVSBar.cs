/*
 * Runs the same PublicFunctions.PivotHigh search as PivotHighVS with the same five settings, but
 * returns the integer the call writes to its ref argument instead of the price it returns.
 */
using System;
using PowerLanguage.Function;

namespace PowerLanguage.Function
{
public class PivotHighVSBar : FunctionSimple<Int32> 
{
    private Int32 m_instance;
    private ISeries<Double> m_price;
    private Int32 m_leftstrength;
    private Int32 m_rightstrength;
    private Int32 m_length;

	public PivotHighVSBar(CStudyControl ctx): base( ctx) 
	{
	}

    public PivotHighVSBar( CStudyControl ctx, Int32 data_stream) : base(ctx, data_stream)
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

    protected override int CalcBar()
	{
		// Starts at 0 and is returned as-is unless PivotHigh writes a new value through the ref
		// parameter.
		Int32 PHCR = 0;
		Double PHSV = PublicFunctions.PivotHigh( this, price, length, leftstrength, rightstrength, instance, ref PHCR );
		return PHCR;
	}

}
}
