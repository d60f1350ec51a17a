/*
 * Picks a color for a data series. FastKCustom is fed the absolute values of the series, and the
 * current value's sign is put back on its result. That signed value goes to
 * PublicFunctions.GradientColor between dncolor and upcolor. StartCalc wires the lambda and the
 * lower bound once, and CalcBar picks the color each bar.
 */
using System;
using System.Drawing;
using PowerLanguage.Function;

namespace PowerLanguage.Function
{
    public class NormGradientColor : FunctionSimple<Color>
    {
        public NormGradientColor(PowerLanguage.CStudyControl ctx) : base(ctx)
        {
        }

        public NormGradientColor(PowerLanguage.CStudyControl ctx, int data_stream) : base(ctx, data_stream)
        {
        }

        #region properties
        private ISeries<double> _dataseriesvalue;
        public ISeries<double> dataseriesvalue
        {
          get { return _dataseriesvalue; }
          set { _dataseriesvalue = value; }
        }

        private bool _crosseszero;
        public bool crosseszero
        {
          get { return _crosseszero; }
          set { _crosseszero = value; }
        }
        private int _colornormlength;
        public int colornormlength
        {
          get { return _colornormlength; }
          set { _colornormlength = value; }
        }
        private Color _upcolor;
        public Color upcolor
        {
          get { return _upcolor; }
          set { _upcolor = value; }
        }
        private Color _dncolor;
        public Color dncolor
        {
          get { return _dncolor; }
          set { _dncolor = value; }
        }
       #endregion

        private FastKCustom myFastKCustObj;
        private double myNormStart;

        protected override void Create()
        {
            myFastKCustObj = new FastKCustom(this);
        }

        protected override void StartCalc()
        {
          // The lambda hands FastKCustom magnitudes only, at whatever offset it asks for. The sign
          // is applied afterwards in CalcBar.
          myFastKCustObj.dataseries = new Lambda<double>(getdataseries);
          myFastKCustObj.length = colornormlength;

          // With crosseszero set, the range runs from -100 to 100, so negative values get their
          // own side of the gradient. Otherwise it runs from 0 to 100.
          myNormStart = crosseszero 
            ? -100
            : 0;

        }
        protected override Color CalcBar()
        {
          double myFastskresults = myFastKCustObj[0];

          return PublicFunctions.GradientColor(
            System.Math.Sign(dataseriesvalue.Value) * myFastskresults
            , myNormStart
            , 100
            , dncolor
            , upcolor
            );
        }

        private double getdataseries(int Offset)
        {
          return System.Math.Abs(dataseriesvalue[Offset]);
        }
    }
}
