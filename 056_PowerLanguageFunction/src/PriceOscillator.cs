/*
 * Returns the difference between two AverageFC averages of the same price series over fastlength
 * and slowlength bars.
 */
using System;
using PowerLanguage.Function;

namespace PowerLanguage.Function
{
public class PriceOscillator : FunctionSimple<Double> 
{
    private AverageFC m_fastavg;
    private AverageFC m_slowavg;
    private ISeries<Double> m_price;
    private Int32 m_fastlength;
    private Int32 m_slowlength;

	public PriceOscillator(CStudyControl ctx): base( ctx) 
	{
	}

    public PriceOscillator( CStudyControl ctx, Int32 data_stream) : base(ctx, data_stream)
	{
	}

	///////////////////////////////////////////////////////////
	//  Properties:                                          
	///////////////////////////////////////////////////////////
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

    public Int32 fastlength 
	{
		get 
		{ 
			return m_fastlength;
		}
		set 
		{ 
			m_fastlength = value;
		}
	}

    public Int32 slowlength 
	{
		get 
		{ 
			return m_slowlength;
		}
		set 
		{ 
			m_slowlength = value;
		}
	}

    protected override void Create() 
	{
		m_fastavg = new AverageFC(this);
		m_slowavg = new AverageFC(this);
	}

    /// <summary>
    /// The averages get their inputs here, so price and both lengths must be set before calculation
    /// starts.
    /// </summary>
    protected override void StartCalc() 
	{
		m_fastavg.price = price;
		m_fastavg.length = fastlength;
		m_slowavg.price = price;
		m_slowavg.length = slowlength;
	}

    protected override double CalcBar()
	{
		// Positive when the fast average is above the slow one; for example, 102 - 100 gives 2.
		return m_fastavg[0] - m_slowavg[0];
	}

}
}
