/*
 * Each bar, multiplies the ADXR and Volty outputs of a DirMovement helper by a fixed scale factor.
 * StartCalc passes the bar high, low and close series and `length` to the helper. It also computes
 * the factor once from the symbol's big point value, `mymargin` and `mycommission`. Set those
 * three properties before StartCalc runs: later changes do not reach the factor or the helper.
 */
using System;
using PowerLanguage;
namespace PowerLanguage.Function
{
	public class CSI : FunctionSeries<double>
	{
		private PowerLanguage.Function.DirMovement m_dirMovement;

		private double m_factor;

		private double m_margin;

		private double m_commission;

		private int m_length;

		public double mymargin
		{
			get
			{
				return this.m_margin;
			}
			set
			{
				this.m_margin = value;
			}
		}

		public double mycommission
		{
			get
			{
				return this.m_commission;
			}
			set
			{
				this.m_commission = value;
			}
		}

		public int length
		{
			get
			{
				return this.m_length;
			}
			set
			{
				this.m_length = value;
			}
		}

		public CSI(CStudyControl ctx) : base(ctx)
		{
		}

		public CSI(CStudyControl ctx, int data_stream) : base(ctx, data_stream)
		{
		}

		protected override void Create()
		{
			this.m_dirMovement = new PowerLanguage.Function.DirMovement(this);
		}

		protected override void StartCalc()
		{
			this.m_dirMovement.PriceH = base.Bars.High;
			this.m_dirMovement.PriceL = base.Bars.Low;
			this.m_dirMovement.PriceC = base.Bars.Close;
			this.m_dirMovement.Length = this.length;
			// For example, big point value 50, margin 2500 and commission 25 give 50 / (50 × 175)
			// × 100 ≈ 0.571.
			this.m_factor = base.Bars.Info.BigPointValue / (Math.Sqrt(this.mymargin) * (150.0 + this.mycommission)) * 100.0;
		}

		protected override double CalcBar()
		{
			// The helper must be advanced before its ADXR and Volty values are read for this bar.
			this.m_dirMovement.Call();
			return this.m_dirMovement.ADXR.Value * this.m_dirMovement.Volty.Value * this.m_factor;
		}
	}
}
