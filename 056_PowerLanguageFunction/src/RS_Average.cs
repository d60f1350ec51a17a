/*
 * Averages numdays values from one row of a two-dimensional array series, treating the columns as
 * a circular buffer. Reading starts just after column index + offset and wraps around past the
 * end.
 */
using System;
using PowerLanguage.Function;

namespace PowerLanguage.Function
{
public class RS_Average : FunctionSimple<Double> 
{
    private Int32 m_rowtoavg;
    private Int32 m_numdays;
    private Int32 m_offset;
    private IArraySeries2D<Double> m_dataarray;
    private ISeries<Int32> m_index;

	public RS_Average(CStudyControl ctx): base( ctx) 
	{
	}

    public RS_Average( CStudyControl ctx, Int32 data_stream) : base(ctx, data_stream)
	{
	}

	///////////////////////////////////////////////////////////
	//  Properties:                                          
	///////////////////////////////////////////////////////////
    public Int32 rowtoavg 
	{
		get 
		{ 
			return m_rowtoavg;
		}
		set 
		{ 
			m_rowtoavg = value;
		}
	}

    public Int32 numdays 
	{
		get 
		{ 
			return m_numdays;
		}
		set 
		{ 
			m_numdays = value;
		}
	}

    public Int32 offset 
	{
		get 
		{ 
			return m_offset;
		}
		set 
		{ 
			m_offset = value;
		}
	}

    public IArraySeries2D<Double> dataarray 
	{
		get 
		{ 
			return m_dataarray;
		}
		set 
		{ 
			m_dataarray = value;
		}
	}

    public ISeries<Int32> index 
	{
		get 
		{ 
			return m_index;
		}
		set 
		{ 
			m_index = value;
		}
	}

    protected override double CalcBar()
	{
		// Column positions wrap modulo Length2 + 1. For example, Length2 9 gives Max 10, so Index
		// 8 with numdays 3 reads columns 9, 0 and 1.
		Int32 Max = dataarray.Length2 + 1;
        Int32 Index = index.Value + offset;

		Double Sum, TotData;
		Sum = 0;
		for ( Int32 Day = 1 ; Day <= numdays ; Day ++ ) 
		{
			Int32 CurIndex = ( Index + Day ) % Max;
		 
			// Reads the current bar's values of the array series at the chosen row.
			TotData =  dataarray[0][rowtoavg, CurIndex];

			Sum+=TotData;
		}

		return  Sum/numdays;
	}

}
}
