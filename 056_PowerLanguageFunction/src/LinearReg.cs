/*
 * Fits a least-squares line to the last length values of price, with x counted in bars ago. It
 * stores the slope, angle, intercept and a projected value in output properties. CalcBar returns 1
 * on success and -1 when length is 1 or less, in which case it leaves the outputs unchanged.
 */
using System;
using PowerLanguage;

namespace PowerLanguage.Function
{
    public class LinearReg : FunctionSimple<int>
    {
        private ISeries<double> priceSeries;
        private int lengthValue;
        private int tgtBarValue;
        private double slopeValue;
        private double angleValue;
        private double interceptValue;
        private double regValue;

        public LinearReg(CStudyControl ctx) : base(ctx)
        {
        }

        public LinearReg(CStudyControl ctx, int data_stream) : base(ctx, data_stream)
        {
        }

        public ISeries<double> price
        {
            get { return this.priceSeries; }
            set { this.priceSeries = value; }
        }

        public int length
        {
            get { return this.lengthValue; }
            set { this.lengthValue = value; }
        }

        public int tgtbar
        {
            get { return this.tgtBarValue; }
            set { this.tgtBarValue = value; }
        }

        public double olrslope
        {
            get { return this.slopeValue; }
            set { this.slopeValue = value; }
        }

        public double olrangle
        {
            get { return this.angleValue; }
            set { this.angleValue = value; }
        }

        public double olrintercept
        {
            get { return this.interceptValue; }
            set { this.interceptValue = value; }
        }

        public double olrvalue
        {
            get { return this.regValue; }
            set { this.regValue = value; }
        }

        protected override int CalcBar()
        {
            int forFunctionReturnValue;
            if (PublicFunctions.DoubleGreater(this.length, 1))
            {
                double num = length;
                double num2 = num * (num - 1) * 0.5;
                double num3 = num * (num - 1) * (2 * num - 1) * 1 / 6;
                // num2 and num3 are the sums of x and x² for x = 0..length-1. num4 is the usual
                // denominator with its sign flipped, which turns the slope from per bar ago into
                // per bar forward.
                double num4 = System.Math.Pow(num2, 2) - num * num3;
                double num5 = 0;
                for (int i = 0; i < num; i = checked(i + 1))
                {
                    num5 += i * price[i];
                }
                double num6 = PublicFunctions.Summation(price, length);
                this.olrslope = (num * num5 - num2 * num6) / num4;
                this.olrangle = System.Math.Atan(this.olrslope);
                // The intercept is the fitted value at the oldest bar. Prices of 10, 11 and 12
                // from oldest to current give num4 -6, num5 31 and num6 33, so the slope is 1 and
                // the intercept is 10.
                this.olrintercept = (num6 - this.olrslope * num2) / num;
                // Steps forward length-1 bars from the oldest bar, plus ExecOffset, minus tgtbar;
                // in the example, tgtbar 0 and no offset give 12.
                this.olrvalue = this.olrintercept + this.olrslope * (num - 1 + base.ExecInfo.ExecOffset - this.tgtbar);
                forFunctionReturnValue = 1;
            }
            else
            {
                forFunctionReturnValue = -1;
            }
            return forFunctionReturnValue;
        }
    }
}
