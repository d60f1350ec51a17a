/*
 * Tracks a running bounding box over X, Y and Z values. resetMinMax seeds each minimum with
 * Double.MaxValue and each maximum with Double.MinValue. Updates then narrow those seeds toward
 * real data, either point by point through updateXYMinMax or by merging another DataRange through
 * update. IsValid and the range properties read the result.
 */
using System;
using System.Windows.Media.Media3D;

namespace ORV.Controls
{
    public class DataRange
    {
        protected double m_xMin;
        protected double m_xMax;
        protected double m_yMin;
        protected double m_yMax;
        protected double m_zMin;
        protected double m_zMax;
        public double xMin { get { return m_xMin; } }
        public double xMax { get { return m_xMax; } }
        public double yMin { get { return m_yMin; } }
        public double yMax { get { return m_yMax; } }
        public double zMin { get { return m_zMin; } }
        public double zMax { get { return m_zMax; } }
        public Point3D Center { get { return new Point3D((m_xMin + m_xMax) / 2, (m_yMin + m_yMax) / 2, (m_zMin + m_zMax) / 2); } }
        /// <summary>
        /// Returns false while any bound still holds its reset seed, meaning no value has reached
        /// that end of that axis since resetMinMax.
        /// </summary>
        public bool IsValid { 
            get { 
                if (m_zMin == Double.MaxValue) return false;
                if (m_zMax == Double.MinValue) return false;
                if (m_xMin == Double.MaxValue) return false;
                if (m_xMax == Double.MinValue) return false;
                if (m_yMin == Double.MaxValue) return false;
                if (m_yMax == Double.MinValue) return false;
                return true;
            }
        }

        /// <summary>
        /// A zero-width span returns a fixed nonzero width: 1.0 for X and Y, 2.0 for Z. For
        /// example, xMin = xMax = 5 gives XRange 1.0, not 0.
        /// </summary>
        public	double  XRange { get { double  xr = m_xMax-m_xMin; if (xr == 0.0) return 1.0; return xr; } }
        public  double YRange { get { double yr = m_yMax - m_yMin; if (yr == 0.0) return 1.0; return yr; } }
        public  double ZRange { get { double zr = m_zMax - m_zMin; if (zr == 0.0) return 2.0; return zr; } }

	/// <summary>
	/// Both checks run on every value, so the first value after a reset becomes both ends. For
	/// example, dval 3 against the seeds sets min 3 and max 3.
	/// </summary>
	protected void updateMinMax( double dval,ref double _min,ref  double _max)
	{
		if (dval < _min) _min = dval;
		if (dval > _max) _max = dval;
	}

	public	void updateXYMinMax( double x, double y)
	{
		updateMinMax( x, ref m_xMin, ref m_xMax);
		updateMinMax( y, ref m_yMin, ref m_yMax);
	}

	private	void resetMinMaxZ()
	{
		m_zMin = Double.MaxValue;
		m_zMax = Double.MinValue;
	}

	public	void  resetMinMax()
	{
		m_xMin = Double.MaxValue;
		m_xMax = Double.MinValue;
		m_yMin = Double.MaxValue;
		m_yMax = Double.MinValue;
		resetMinMaxZ();
	}

	/// <summary>
	/// Widens each of the six bounds only where range extends past it. Bounds of range that still
	/// hold their seeds leave this range unchanged.
	/// </summary>
	public	void  update( DataRange range)
	{
		if (m_xMin > range.xMin) m_xMin = range.xMin;
		if (m_yMin > range.yMin) m_yMin = range.yMin;
		if (m_zMin > range.zMin) m_zMin = range.zMin;
		if (m_xMax < range.xMax) m_xMax = range.xMax;
		if (m_yMax < range.yMax) m_yMax = range.yMax;
		if (m_zMax < range.zMax) m_zMax = range.zMax;
	}
    }
}
