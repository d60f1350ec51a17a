/*
 * Builds Renko bricks from an incoming bar feed for a custom-resolution chart plugin. OnData is
 * the entry point. Intrabar calls only preview the forming brick. A bar-close call feeds the bar's
 * prices into OnTick, which is the only place that commits state. OnTick moves the brick
 * boundaries m_BarHigh and m_BarLow, closes bricks on the host bar when price crosses a level, and
 * otherwise extends the forming brick. UpdateBar clamps the values and passes them to the host.
 * Brick size, offsets and rounding come from protected settings fields, and Reset returns all
 * state to the before-first-tick condition.
 */
using CustomResolutionsTypes;
using System;
using System.Windows.Forms;

namespace Renko
{
    /// <summary>
    /// Running open/high/low/close of a sequence of prices. After Clear, the next Update restarts
    /// all four values at that price; until then the old values stay readable.
    /// </summary>
    class OHLC
    {
        public double Open;
        public double High;
        public double Low;
        public double Close;

        bool init;

        /// <summary>
        /// Every field is a value type, so a memberwise clone is fully independent. The init flag
        /// is copied too, so a copy of a started OHLC keeps extending instead of restarting.
        /// </summary>
        public OHLC Copy()
        {
            return (OHLC)MemberwiseClone();
        }

        public void Update(double price)
        {
            // First price after construction or Clear: Update(1.5) sets all four values to 1.5.
            if (!init)
            {
                init = true;
                Open = High = Low = Close = price;
                return;
            }

            if (High < price)
            {
                High = price;
            }

            if (Low > price)
            {
                Low = price;
            }

            Close = price;
        }

        /// <summary>
        /// Only the flag is dropped. High, Low and the rest keep their old values until the next
        /// Update overwrites them.
        /// </summary>
        public void Clear()
        {
            init = false;
        }
    }

    abstract public class PluginBase : ICustomResolutionPlugin, ICustomResolutionPluginSettings, ICustomResolutionStyles
    {
        public abstract string Name { get; }
        public abstract string Guid { get; }
        public abstract string Vendor { get; }
        public abstract string Description { get; }

        /// <summary>
        /// Brick size in the unit chosen by m_BoxSizeType: points, a fixed price, or a percentage
        /// of price (see brick_size).
        /// </summary>
        protected double m_BoxSize = DefaultSettings.BoxSize;

        /// <summary>
        /// Price of one point. price2units divides by it, so level tests and rounding work in whole
        /// multiples of it.
        /// </summary>
        protected double m_PointValue = 0.0001;
        protected long m_MinMovement = 1;
        /// <summary>
        /// Selects strict (price must pass the level) or non-strict (touching is enough) tests in
        /// PriceIsOverLevel and PriceIsUnderLevel.
        /// </summary>
        protected bool m_bNewBarWhenExceeded = DefaultSettings.NewBarWhenExceeded;
        protected bool m_bShowWick = DefaultSettings.ShowWick;
        protected bool m_bRealOpen = DefaultSettings.ShowRealOpen;
        /// <summary>
        /// With phantom bars on, every brick crossed by one price jump is drawn and closed. With
        /// them off, only the first brick is drawn and the rest only move the levels.
        /// </summary>
        protected bool m_bShowFantomBar = DefaultSettings.ShowPhantomBars;
        protected bool m_bShowTrendRealPriceOnly = DefaultSettings.ShowTrendRealPriceOnly;
        /// <summary>
        /// When true, a closing bar is replayed as four ticks; otherwise only its close is fed to
        /// OnTick.
        /// </summary>
        protected bool m_bNeedOHLC;
        protected EBoxSizeType m_BoxSizeType = DefaultSettings.BoxSizeType;

        /// <summary>
        /// Both offsets are in the same unit as m_BoxSize and become a fraction of the brick in
        /// GetOffset.
        /// </summary>
        private double m_TrendOffset;
        private double m_ReversalOffset;

        public abstract void Init(IBaseOptions baseOptions, IParams customParams);
        public abstract void CreatePanel(IntPtr hWnd, out IntPtr hPanelWnd, IParams _params, IPriceScale priceScale);
        public abstract bool ValidatePanel();

        /// <summary>
        /// m_bFirst means no OnTick has run since construction or Reset. m_bFirstClose means no
        /// brick has closed yet, so GetOffset returns 0.
        /// </summary>
        bool m_bFirst = true;
        bool m_bFirstClose = true;
        long m_BarTime = 0;
        int m_BarTickId = 0;
        /// <summary>
        /// Boundaries of the last closed brick, which frame the forming one. They are not traded
        /// extremes, and OnTick moves them by whole bricks.
        /// </summary>
        double m_BarHigh = 0, m_BarLow = 0;
        /// <summary>
        /// m_OHLC holds prices committed since the last brick close. m_OHLCInprogress is a scratch
        /// copy that intrabar calls update, so previews never touch m_OHLC.
        /// m_OHLCRealPriceInprogress feeds the clamping in UpdateBar.
        /// </summary>
        OHLC m_OHLC = new OHLC();
        OHLC m_OHLCInprogress = new OHLC();
        OHLC m_OHLCRealPriceInprogress = new OHLC();

        /// <summary>
        /// Volume committed to the forming brick by OnTick.
        /// </summary>
        long m_BarVolume;
        long m_BarUpVolume;
        long m_BarDownVolume;
        /// <summary>
        /// Volume gathered from intrabar OnData calls until the bar closes. It is then handed to
        /// OnTick and zeroed.
        /// </summary>
        long m_CloseVolume;
        long m_CloseUpVolume;
        long m_CloseDownVolume;

        /// <summary>
        /// Direction of the latest brick and of the one before it; each brick close shifts m_trend
        /// into m_LastTrend.
        /// </summary>
        ECustomBarTrendType m_trend = ECustomBarTrendType.Trend_UP;
        ECustomBarTrendType m_LastTrend = ECustomBarTrendType.Trend_UP;
        protected bool IsReversalTrend
        {
            get
            {
                return m_LastTrend != m_trend;
            }
        }

        /// <summary>
        /// Style slots reported to the host through StyleCount and GetStyle.
        /// </summary>
        EStyleType[] m_Styles = new EStyleType[]
        {
            EStyleType.CandleOH, EStyleType.CandleCL,
            EStyleType.CandleUpBody, EStyleType.CandleUpBorder, EStyleType.CandleUpWick,
        };

        public void OnData(ICustomBar Bar, long time_in_ticks, int tickId, double open, double high, double low, double close, long volumeAdded, long upVolumeAdded, long downVolumeAdded, ECustomBarTrendType trend, bool isBarClose)
        {
            m_CloseVolume += volumeAdded;
            m_CloseUpVolume += upVolumeAdded;
            m_CloseDownVolume += downVolumeAdded;

            if (isBarClose)
            {
                long volume = m_CloseVolume;
                long mod = 0;

                long upVolume = m_CloseUpVolume;
                long upMod = 0;

                long downVolume = m_CloseDownVolume;
                long downMod = 0;

                if (m_bNeedOHLC)
                {
                    // Example: 10 gathered gives 2 to each of the first three ticks and 2 + 2 = 4
                    // to the close, so the four ticks sum to the full volume.
                    volume = m_CloseVolume / 4;
                    mod = m_CloseVolume % 4;

                    upVolume = m_CloseUpVolume / 4;
                    upMod = m_CloseUpVolume % 4;

                    downVolume = m_CloseDownVolume / 4;
                    downMod = m_CloseDownVolume % 4;

                    // Visits the extreme nearer the open first. Open 10, high 12, low 5 gives 2 <
                    // 5, so the order is 10, 12, 5, then close.
                    bool bToHigh = (high - open) < (open - low);
                    // Replayed ticks pass isRealTick false; only the close tick is marked real.
                    OnTick(Bar, time_in_ticks, tickId, open, volume, upVolume, downVolume, false);

                    OnTick(Bar, time_in_ticks, tickId, bToHigh ? high : low, volume, upVolume, downVolume, false);

                    OnTick(Bar, time_in_ticks, tickId, bToHigh ? low : high, volume, upVolume, downVolume, false);
                }

                OnTick(Bar, time_in_ticks, tickId, close, volume + mod, upVolume + upMod, downVolume + downMod, true);

                // Re-bases the preview on the committed prices so the next intrabar call starts
                // from them.
                m_OHLCInprogress = m_OHLC.Copy();

                m_CloseVolume = 0;
                m_CloseUpVolume = 0;
                m_CloseDownVolume = 0;

                return;
            }

            // Before any close tick has run, the preview seeds itself from the bar's open. Only
            // OnTick clears m_bFirst.
            if (m_bFirst)
            {
                m_BarTime = time_in_ticks;
                m_BarTickId = tickId;

                m_BarHigh = m_BarLow = open;
                m_OHLCInprogress.Update(open);
                m_OHLCRealPriceInprogress.Update(open);
            }

            m_OHLCInprogress.Update(high);
            m_OHLCInprogress.Update(low);
            m_OHLCInprogress.Update(close);

            m_OHLCRealPriceInprogress.Update(high);
            m_OHLCRealPriceInprogress.Update(low);
            m_OHLCRealPriceInprogress.Update(close);

            // The preview shows m_BarVolume, so volume gathered since the last close appears only
            // after the bar closes.
            var _ohlc = calc_inprogress(m_OHLCInprogress);
            UpdateBar(Bar, m_OHLCRealPriceInprogress, m_BarTime, m_BarTickId, _ohlc.Open, _ohlc.High, _ohlc.Low, _ohlc.Close, m_BarVolume, m_BarUpVolume, m_BarDownVolume, false, true);
        }

        /// <summary>
        /// The first call only opens a brick at its price. Later calls loop, and each pass either
        /// closes one brick whose level the price crossed or, if the price lies between both
        /// levels, extends the forming brick and ends the loop.
        /// </summary>
        private void OnTick(ICustomBar Bar, long time, int tickId, double close, long volumeAdded, long upVolumeAdded, long downVolumeAdded, bool isRealTick)
        {
            double Price = close;

            // Works on a copy, so the stored real-price OHLC is replaced only at the end.
            OHLC ohlcRealPrice = m_OHLCRealPriceInprogress.Copy();
            ohlcRealPrice.Update(close);

            if (m_bFirst)
            {
                m_bFirst = false;
                m_BarTime = time;
                m_BarTickId = tickId;
                m_BarHigh = m_BarLow = Price;
                m_OHLC.Update(close);

                m_BarVolume += volumeAdded;
                m_BarUpVolume += upVolumeAdded;
                m_BarDownVolume += downVolumeAdded;
                UpdateBar(Bar, ohlcRealPrice, m_BarTime, m_BarTickId, close, close, close, close, m_BarVolume, m_BarUpVolume, m_BarDownVolume, isRealTick);
                m_OHLCRealPriceInprogress = ohlcRealPrice;
                return;
            }

            bool barIsUpdated = false;
            bool barIsClosed = false;

            while (!barIsUpdated)
            {
                // In percent mode the two sizes differ because each scales with its own boundary.
                double brickSizeUp = brick_size(m_BarHigh);
                double brickSizeDown = brick_size(m_BarLow);

                // The level lies a brick minus an offset away. The trend offset applies to a move
                // in the current direction and the reversal offset to the other. Brick 10, trend
                // fraction 0.3, up trend, m_BarHigh 100 puts the top level at 107.
                double offsetUp = brickSizeUp - GetOffset(ECustomBarTrendType.Trend_UP, brickSizeUp);
                double offsetDown = brickSizeDown - GetOffset(ECustomBarTrendType.Trend_DOWN, brickSizeDown);

                var topLevel = m_BarHigh + offsetUp;
                var bottomLevel = m_BarLow - offsetDown;

                // Compared in whole points, so rounding noise in double sums does not decide a
                // crossing.
                if (PriceIsOverLevel(price2units(Price), price2units(topLevel)))
                {
                    m_BarHigh = topLevel;
                    m_BarLow = m_BarHigh - brickSizeUp;

                    m_LastTrend = m_trend;
                    m_trend = ECustomBarTrendType.Trend_UP;

                    // Later bricks from the same price, without phantom bars, only move the levels
                    // and trend and are not drawn.
                    if (!m_bShowFantomBar && barIsClosed)
                    {
                        continue;
                    }

                    double barHigh = roundByPriceScale(m_BarHigh);
                    double barLow = roundByPriceScale(m_BarLow);

                    double barOpen = barLow;
                    // Wicks and real open apply only to the first brick closed in this call,
                    // because m_OHLC holds the traded prices of that brick alone.
                    if (!barIsClosed)
                    {
                        if (m_bShowWick)
                        {
                            if (m_OHLC.High > barHigh)
                            {
                                barHigh = m_OHLC.High;
                            }

                            if (m_OHLC.Low < barLow)
                            {
                                barLow = m_OHLC.Low;
                            }
                        }

                        if (m_bRealOpen)
                        {
                            barOpen = m_OHLC.Open;
                        }
                    }

                    // The brick closes at its rounded top, not at the traded price.
                    UpdateBar(Bar, m_OHLCRealPriceInprogress, m_BarTime, m_BarTickId, barOpen, barHigh, barLow, roundByPriceScale(m_BarHigh), m_BarVolume, m_BarUpVolume, m_BarDownVolume, false, true);
                    // The final UpdateBar must come before CloseBar. The reset after it starts the
                    // next brick with zero volume and this tick's time.
                    Bar.CloseBar();
                    m_bFirstClose = false;
                    m_OHLC.Clear();

                    barIsClosed = true;

                    ohlcRealPrice.Clear();
                    m_OHLCRealPriceInprogress.Clear();
                    m_BarVolume = 0;
                    m_BarUpVolume = 0;
                    m_BarDownVolume = 0;
                    m_BarTime = time;
                    m_BarTickId = tickId;

                    // Phantom mode draws each brick in turn. Percent mode steps one brick per pass
                    // because the size changes with the level.
                    if (m_bShowFantomBar || isPercent())
                    {
                        continue;
                    }

                    // Skips all but the last brick of a long move. Brick 10, no offset, m_BarHigh
                    // 100, price 135 gives count 3 and m_BarHigh 120. The next pass closes an
                    // undrawn brick at 130, and the pass after that finds 135 inside the levels.
                    double step = brickSizeUp - GetTrendOffset(brickSizeUp);
                    var stepUpCount = (long)((Price - m_BarHigh) / step);
                    if (stepUpCount <= 1)
                    {
                        continue;
                    }
                    double fraction = (stepUpCount - 1) * step;
                    m_BarHigh += fraction;
                    m_BarLow = m_BarHigh - brickSizeUp;
                }
                else if (PriceIsUnderLevel(price2units(Price), price2units(bottomLevel)))
                {
                    // Mirror of the up branch: the brick hangs below the crossed level and the
                    // trend turns down.
                    m_BarLow = bottomLevel;
                    m_BarHigh = m_BarLow + brickSizeDown;

                    m_LastTrend = m_trend;
                    m_trend = ECustomBarTrendType.Trend_DOWN;

                    if (!m_bShowFantomBar && barIsClosed)
                    {
                        continue;
                    }

                    double barHigh = roundByPriceScale(m_BarHigh);
                    double barLow = roundByPriceScale(m_BarLow);

                    // A down brick is drawn from its high to its low unless the wick or real-open
                    // settings apply.
                    double barOpen = barHigh;
                    if (!barIsClosed)
                    {
                        if (m_bShowWick)
                        {
                            if (m_OHLC.High > barHigh)
                            {
                                barHigh = m_OHLC.High;
                            }

                            if (m_OHLC.Low < barLow)
                            {
                                barLow = m_OHLC.Low;
                            }
                        }

                        if (m_bRealOpen)
                        {
                            barOpen = m_OHLC.Open;
                        }
                    }

                    UpdateBar(Bar, m_OHLCRealPriceInprogress, m_BarTime, m_BarTickId, barOpen, barHigh, barLow, roundByPriceScale(m_BarLow), m_BarVolume, m_BarUpVolume, m_BarDownVolume, false, true);
                    Bar.CloseBar();
                    m_bFirstClose = false;
                    m_OHLC.Clear();

                    barIsClosed = true;

                    ohlcRealPrice.Clear();
                    m_OHLCRealPriceInprogress.Clear();
                    m_BarVolume = 0;
                    m_BarUpVolume = 0;
                    m_BarDownVolume = 0;
                    m_BarTime = time;
                    m_BarTickId = tickId;

                    if (m_bShowFantomBar || isPercent())
                    {
                        continue;
                    }

                    double step = brickSizeDown - GetTrendOffset(brickSizeDown);
                    // Same jump as the up branch, measured downward from m_BarLow.
                    var stepDownCount = (long)((m_BarLow - Price) / step);
                    if (stepDownCount <= 1)
                    {
                        continue;
                    }
                    double fraction = (stepDownCount - 1) * step;
                    m_BarLow -= fraction;
                    m_BarHigh = m_BarLow + brickSizeDown;
                }
                else
                {
                    // The price is inside both levels, so it is committed to the forming brick,
                    // which ends the loop.
                    ohlcRealPrice.Update(close);
                    m_OHLC.Update(close);
                    var _ohlc = calc_inprogress(m_OHLC);
                    m_BarVolume += volumeAdded;
                    m_BarUpVolume += upVolumeAdded;
                    m_BarDownVolume += downVolumeAdded;
                    // The forming brick's time and tick id follow the latest tick.
                    m_BarTime = time;
                    m_BarTickId = tickId;

                    UpdateBar(Bar, ohlcRealPrice, m_BarTime, m_BarTickId, _ohlc.Open, _ohlc.High, _ohlc.Low, _ohlc.Close, m_BarVolume, m_BarUpVolume, m_BarDownVolume, isRealTick, true);
                    barIsUpdated = true;
                }
            }

            m_OHLCRealPriceInprogress = ohlcRealPrice;
        }

        private void UpdateBar(ICustomBar Bar, OHLC realPrices, long time_in_ticks, int tickId, double open, double high, double low, double close, long volume, long upVolume, long downVolume, bool isRealTick, bool replaceOHLC = false)
        {
            // Clamps only when phantom bars are off, the setting is on and the latest brick kept
            // the trend. Example: up trend, low 95, real low 97 gives low 97, and an open of 95 is
            // raised to 97.
            if (!m_bShowFantomBar && m_bShowTrendRealPriceOnly && !IsReversalTrend)
            {
                if (m_trend == ECustomBarTrendType.Trend_UP)
                {
                    if (low < realPrices.Low)
                    {
                        low = realPrices.Low;

                        if (open < low)
                        {
                            open = low;
                        }

                        if (close < low)
                        {
                            close = low;
                        }
                    }
                }
                else
                {
                    if (high > realPrices.High)
                    {
                        high = realPrices.High;

                        if (open > high)
                        {
                            open = high;
                        }

                        if (close > high)
                        {
                            close = high;
                        }
                    }
                }
            }

            Bar.UpdateBar(time_in_ticks, tickId, open, high, low, close, volume, upVolume, downVolume, m_trend, isRealTick, replaceOHLC);
        }

        /// <summary>
        /// Compares point units. With the level at 1000, a price of 1000 crosses only in non-strict
        /// mode.
        /// </summary>
        private bool PriceIsOverLevel(long Price, long LevelPrice)
        {
            if (m_bNewBarWhenExceeded)
            {
                return Price > LevelPrice;
            }
            else
            {
                return Price >= LevelPrice;
            }
        }

        private bool PriceIsUnderLevel(long Price, long LevelPrice)
        {
            if (m_bNewBarWhenExceeded)
            {
                return Price < LevelPrice;
            }
            else
            {
                return Price <= LevelPrice;
            }
        }

        /// <summary>
        /// Builds the preview bar as a point at the close. If the close lies outside the rounded
        /// brick range, the body runs from the crossed boundary to the close.
        /// </summary>
        private OHLC calc_inprogress(OHLC _ohlc)
        {
            OHLC _ohlc_inprogress = new OHLC();

            _ohlc_inprogress.Open = _ohlc.Close;
            _ohlc_inprogress.High = _ohlc.Close;
            _ohlc_inprogress.Low = _ohlc.Close;
            _ohlc_inprogress.Close = _ohlc.Close;

            var barHigh = roundByPriceScale(m_BarHigh);
            var barLow = roundByPriceScale(m_BarLow);

            // Example: m_BarHigh 100 and close 104 give open 100, low 100, high 104, close 104.
            if (_ohlc_inprogress.Close > barHigh)
            {
                _ohlc_inprogress.Low = barHigh;
                _ohlc_inprogress.Open = barHigh;
            }
            else if (_ohlc_inprogress.Close < barLow)
            {
                _ohlc_inprogress.High = barLow;
                _ohlc_inprogress.Open = barLow;
            }

            if (m_bShowWick)
            {
                if (_ohlc.High > _ohlc_inprogress.High)
                {
                    _ohlc_inprogress.High = _ohlc.High;
                }

                if (_ohlc.Low < _ohlc_inprogress.Low)
                {
                    _ohlc_inprogress.Low = _ohlc.Low;
                }
            }

            if (m_bRealOpen)
            {
                _ohlc_inprogress.Open = _ohlc.Open;
            }

            return _ohlc_inprogress;
        }


        private bool isPercent()
        {
            return EBoxSizeType.Percent == m_BoxSizeType;
        }

        /// <summary>
        /// Example: point 0.0001 turns 1.23457 into 12345.7, which rounds to 12346.
        /// </summary>
        private long price2units(double Price)
        {
            return (long)Math.Round(Price / m_PointValue, MidpointRounding.AwayFromZero);
        }

        private double roundByPriceScale(double price)
        {
            return price2units(price) * m_PointValue;
        }

        /// <summary>
        /// Example: price 1.2 at 0.5 percent gives 0.006. A size that rounds below one point
        /// becomes one point.
        /// </summary>
        private double percent_size(double Price, double Percent)
        {
            var tmpVal = Math.Abs(Price) / 100 * Percent;
            tmpVal = roundByPriceScale(tmpVal);

            return (tmpVal >= m_PointValue) ? tmpVal : m_PointValue;
        }

        private double GetPoints(double val)
        {
            return val * m_MinMovement;
        }

        /// <summary>
        /// Points example: box 10, min movement 1, point 0.0001 gives 0.001. Any type other than
        /// Points and FixedPrice is treated as a percentage.
        /// </summary>
        private double brick_size(double Price)
        {
            switch (m_BoxSizeType)
            {
                case EBoxSizeType.Points:
                    return GetPoints(m_BoxSize) * m_PointValue;
                case EBoxSizeType.FixedPrice:
                    return m_BoxSize;
            }

            return percent_size(Price, m_BoxSize);
        }

        /// <summary>
        /// A fraction of the box, so the offset scales with the brick in every size mode.
        /// </summary>
        double GetTrendOffsetFraction()
        {
            return m_TrendOffset / m_BoxSize;
        }

        double GetReversalOffsetFraction()
        {
            return m_ReversalOffset / m_BoxSize;
        }

        /// <summary>
        /// Returns 0 until the first brick closes, so the first brick needs the full size. An
        /// offset that reaches the whole brick is also dropped to 0.
        /// </summary>
        double GetOffset(ECustomBarTrendType trend, double _brick_size)
        {
            if (!m_bFirstClose)
            {
                var offsetFraction = (trend == m_trend) ? GetTrendOffsetFraction() : GetReversalOffsetFraction();
                var prefOffset = _brick_size * offsetFraction;

                return (prefOffset >= _brick_size) ? 0 : prefOffset;
            }

            return 0;
        }

        /// <summary>
        /// Always the trend offset; it sets the step of the multi-brick jump in OnTick.
        /// </summary>
        double GetTrendOffset(double _brick_size)
        {
            var prefOffset = _brick_size * GetTrendOffsetFraction();
            return (prefOffset >= _brick_size) ? 0 : prefOffset;
        }

        /// <summary>
        /// Values outside [0, m_BoxSize) are ignored without error. The check uses the box size
        /// current at assignment, so the order of setting box size and offsets matters.
        /// </summary>
        protected double TrendOffset
        {
            get { return m_TrendOffset; }
            set
            {
                if (value >= 0 && value < m_BoxSize)
                {
                    m_TrendOffset = value;
                }
            }
        }

        protected double ReversalOffset
        {
            get { return m_ReversalOffset; }
            set
            {
                if (value >= 0 && value < m_BoxSize)
                {
                    m_ReversalOffset = value;
                }
            }
        }

        public int StyleCount { get { return m_Styles.Length; } }
        /// <summary>
        /// Idx must lie in 0..StyleCount-1, or the array index throws.
        /// </summary>
        public EStyleType GetStyle(int Idx) { return m_Styles[Idx]; }

        public void Reset()
        {
            // Next OnTick opens a brick at its price, with offsets inactive until a brick closes
            // and the trend starting up.
            m_BarTime = 0;
            m_BarTickId = 0;
            m_BarHigh = m_BarLow = 0;
            m_bFirst = true;
            m_bFirstClose = true;
            m_BarVolume = 0;
            m_BarUpVolume = 0;
            m_BarDownVolume = 0;
            m_CloseVolume = 0;
            m_CloseUpVolume = 0;
            m_CloseDownVolume = 0;

            m_trend = ECustomBarTrendType.Trend_UP;
            m_LastTrend = ECustomBarTrendType.Trend_UP;

            // All running OHLC values start again with the next price.
            m_OHLCRealPriceInprogress.Clear();
            m_OHLC.Clear();
            m_OHLCInprogress.Clear();
        }
    }
}
