/*
 * Stores the open, high, low and close of each period in a 51-slot ring buffer. It writes the
 * period periodsago back into the four output variables, and returns false with -1 outputs when it
 * rejects the request. The caller must set the output IVar properties first, because CalcBar
 * writes them on every bar. Each bar either opens a new slot or extends the current one.
 */
using System;
using PowerLanguage.Function;

namespace PowerLanguage.Function
{
    public class OHLCPeriodsAgo : FunctionSeries<bool>
    {
        public OHLCPeriodsAgo(PowerLanguage.CStudyControl ctx) : base(ctx)
        {
          UseSessionAsPeriod = false;
        }

        public OHLCPeriodsAgo(PowerLanguage.CStudyControl ctx, int dataStream) : base(ctx, dataStream)
        {
          UseSessionAsPeriod = false;
        }
        #region properties
        private EResolution _periodtype;
        public EResolution periodtype
        {
          get { return _periodtype; }
          set { _periodtype = value; }
        }

        private bool _UseSessionAsPeriod;
        public bool UseSessionAsPeriod
        {
          get { return _UseSessionAsPeriod; }
          set { _UseSessionAsPeriod = value; }
        }

        private int _periodsago;
        public int periodsago
        {
          get { return _periodsago; }
          set { _periodsago = value; }
        }

        private IVar<double> _operiodopen;
        public IVar<double> operiodopen
        {
          get { return _operiodopen; }
          set { _operiodopen = value; }
        }

        private IVar<double> _operiodhigh;
        public IVar<double> operiodhigh
        {
          get { return _operiodhigh; }
          set { _operiodhigh = value; }
        }

        private IVar<double> _operiodlow;
        public IVar<double> operiodlow
        {
          get { return _operiodlow; }
          set { _operiodlow = value; }
        }

        private IVar<double> _operiodclose;
        public IVar<double> operiodclose
        {
          get { return _operiodclose; }
          set { _operiodclose = value; }
        }

        #endregion
 
        private VariableObject<int> myindex;
        private VariableSeries<bool> isbarreset;
        private Array2DSimple<double> __ohlc;

        protected override void Create()
        {
          myindex = new VariableObject<int>(this);
          isbarreset = new VariableSeries<bool>(this);
          // Rows 1 to 4 hold open, high, low and close, and row 0 is unused. The 51 columns serve
          // periods 0 to 50 back, and a slot never filled reads as -1.
          __ohlc = new Array2DSimple<double>(this, 5, 51) { DefaultValue = -1 };
        }
        protected override bool CalcBar()
        {
          // Rejects periodsago above 50. It also rejects non-volume resolutions that are not time
          // based, or whose type is above periodtype + 1 in EResolution order.
          if(periodsago > 50
            || ((Bars.Info.Resolution.Type > periodtype+1 || !Bars.Info.Resolution.IsTimeBased()) 
               && Bars.Info.Resolution.Type != EResolution.VOLUME))
          {
            operiodopen.Value = -1;
            operiodhigh.Value = -1;
            operiodlow.Value = -1;
            operiodclose.Value = -1;
            return false;
          }

          // Stored every bar, before isnewperiod is read, so session mode can check the previous
          // bar's flag.
          isbarreset.Value = Bars.LastBarInSession;

          // Bar 1 always opens a slot, since there is no earlier bar time to compare with.
          if(Bars.CurrentBar == 1 || isnewperiod)
          {
            // Moving the index down, and wrapping from -1 to 50, puts older periods at higher
            // offsets from the newest slot.
            myindex.Value--;
            if(myindex.Value == -1)
            {
              myindex.Value = 50;
            }
            __ohlc[0][1, myindex.Value] = Bars.Open[0];
            __ohlc[0][2, myindex.Value] = Bars.High[0];
            __ohlc[0][3, myindex.Value] = Bars.Low[0];
            __ohlc[0][4, myindex.Value] = Bars.Close[0];
          }
          else
          {
            // Within a period the open stays fixed, the high and low only widen, and the close
            // tracks the latest bar.
            if(PublicFunctions.DoubleGreater(Bars.High[0], __ohlc[0][2, myindex.Value]))
            {
              __ohlc[0][2, myindex.Value] = Bars.High[0];
            }
            if(PublicFunctions.DoubleLess(Bars.Low[0], __ohlc[0][3, myindex.Value]))
            {
              __ohlc[0][3, myindex.Value] = Bars.Low[0];
            }
            __ohlc[0][4, myindex.Value] = Bars.Close[0];
          }
          // Example: index 49 with periodsago 3 gives 52 % 51 = 1, which is the slot written three
          // new periods earlier.
          int result = (myindex.Value + periodsago) % 51;
          operiodopen.Value = __ohlc[0][1, result];
          operiodhigh.Value = __ohlc[0][2, result];
          operiodlow.Value = __ohlc[0][3, result];
          operiodclose.Value = __ohlc[0][4, result];

          return true;
        }

        private bool isnewperiod
        {
          get
          {
            if(UseSessionAsPeriod)
            {
              return isbarreset[1];
            }
            switch(periodtype)
            {
              case EResolution.WEEKLY:
                // A weekday lower than the previous bar's, such as Monday after Friday, starts a
                // new week.
                return Bars.Time[0].DayOfWeek < Bars.Time[1].DayOfWeek;
              case EResolution.MONTHLY:
                return Bars.Time[0].Month != Bars.Time[1].Month;
              case EResolution.YEARLY:
              // Quarterly and semiannual periods split only on a year change, just as yearly ones
              // do.
              case EResolution.QUARTERLY:
              case EResolution.SEMIANNUAL:
                return Bars.Time[0].Year != Bars.Time[1].Year;
              default:
                return Bars.Time[0].Date != Bars.Time[1].Date;
            }
          }
        }
    }
}
