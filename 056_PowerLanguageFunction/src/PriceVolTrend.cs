/*
 * Accumulates a running total in which each bar adds its fractional close-to-close change
 * multiplied by that bar's true volume.
 */
using System;
using PowerLanguage.Function;

namespace PowerLanguage.Function
{
public class PriceVolTrend : FunctionSeries<Double> 
{
    private ISeries<Double> m_truevolume;

	public PriceVolTrend(CStudyControl ctx): base( ctx) 
	{
	}

    public PriceVolTrend( CStudyControl ctx, Int32 data_stream) : base(ctx, data_stream)
	{
	}

    protected override void StartCalc() 
	{
		m_truevolume = EaseOfMovement.TrueVolume( Bars );
	}

    protected override double CalcBar()
	{
		Double _Value = 0;
		// A previous close of 0 leaves the change at 0, so that bar adds nothing instead of
		// dividing by zero.
		if ( Bars.Close.GetValue( 1) != 0 )
		{
			_Value = ( Bars.Close.GetValue( 0) - Bars.Close.GetValue( 1) ) / Bars.Close.GetValue( 1);
		}
		// For example, a close moving from 100 to 102 with volume 1000 adds 0.02 * 1000 = 20 to
		// the prior value.
		return this.GetValue(1) + _Value * m_truevolume.GetValue( 0);
	}

}
}
