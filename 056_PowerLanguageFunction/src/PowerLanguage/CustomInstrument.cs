using System;
using System.Collections.Generic;
using System.Threading;
using ATCenterProxy.interop;
using PowerLanguage.DataLoader;
using IDataLoader = PowerLanguage.DataLoader.IDataLoader;

namespace PowerLanguage
{
    /// <summary>
    /// Instrument that loads its bars from the data loader for another symbol, data feed or resolution.
    /// </summary>
    public sealed class CustomInstrument : CustomInstrumentBase
    {
        #region Fields

        private readonly IDataLoader DataLoader;
        private IDataLoaderResult loader_result;
        private volatile bool loaded;
        private TimeSpan wait_timeout;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Constructor
        /// Creates new instance of CustomInstrument with the specified base instrument and resolutopm
        /// </summary>
        /// <param name="_this">base study</param>
        /// <param name="resolution">resolution of instrument</param>
        public CustomInstrument(CStudyControl _this, Resolution resolution)
            : this(_this.Bars, string.Empty, resolution, !_this.Environment.Optimizing)
        {
        }

        /// <summary>
        /// Constructor
        /// Creates new instance of CustomInstrument with the specified base instrument and resolutopm
        /// </summary>
        /// <param name="_base">base instrument</param>
        /// <param name="resolution">resolution of instrument</param>
        public CustomInstrument(IInstrument _base, Resolution resolution)
            : this(_base, string.Empty, resolution)
        {
        }

        /// <summary>
        /// Constructor
        /// Creates new instance of CustomInstrument with the specified base instrument, name and resolutopm
        /// </summary>
        /// <param name="_base">base instrument</param>
        /// <param name="instrumentName">instrument name</param>
        /// <param name="resolution">resolution of instrument</param>
        public CustomInstrument(IInstrument _base, string instrumentName, Resolution resolution)
            : this(_base, instrumentName, resolution, true)
        {
        }

        /// <summary>
        /// Constructor
        /// Creates new instance of CustomInstrument with the specified base instrument, name and resolutopm
        /// </summary>
        /// <param name="_base">base instrument</param>
        /// <param name="instrumentName">instrument name</param>
        /// <param name="resolution">resolution of instrument</param>
        /// <param name="needRT">whether it is necessary to subscribe for RT data</param>
        public CustomInstrument(IInstrument _base, string instrumentName, Resolution resolution,
            bool needRT)
            : this(_base, _base.Info.DataFeed, create_symbol(_base, instrumentName),
                resolution, needRT)
        {
        }

        /// <summary>
        /// Constructor
        /// Creates new instance of CustomInstrument with the specified base instrument, data feed, instrument, 
        /// resolutopm and whether it is necessary to subscribe for RT data
        /// </summary>
        /// <param name="_base">base instrument</param>
        /// <param name="datafeed">data feed of the instrument</param>
        /// <param name="instrument">other instrument anme</param>
        /// <param name="resolution">resolution of request</param>
        /// <param name="needRT">whether it is necessary to subscribe for RT data</param>
        public CustomInstrument(IInstrument _base, string datafeed,
            MTPA_MCSymbolInfo2 instrument, Resolution resolution, bool needRT)
            : this(_base, datafeed, instrument, resolution, needRT, _base.Info.QuoteField)
        {
        }

        /// <summary>
        /// Constructor
        /// Creates new instance of CustomInstrument with the specified base instrument, data feed, instrument, 
        /// resolutopm and whether it is necessary to subscribe for RT data
        /// </summary>
        /// <param name="_base">base instrument</param>
        /// <param name="datafeed">data feed of the instrument</param>
        /// <param name="instrument">other instrument anme</param>
        /// <param name="resolution">resolution of request</param>
        /// <param name="needRT">whether it is necessary to subscribe for RT data</param>
        /// <param name="field">quote field to request</param>
        public CustomInstrument(IInstrument _base, string datafeed,
            MTPA_MCSymbolInfo2 instrument, Resolution resolution, bool needRT, RequestQuoteField field)
            : base(_base, resolution, instrument, datafeed, field)
        {
            DataLoader = DataLoaderCache.Instance;
            // Applies to every later wait for the first load, and can be changed through
            // WaitLoadTimeout.
            WaitLoadTimeout = TimeSpan.FromSeconds(30);

            // The request is built and stored before BeginLoadData, because load_result may be
            // called with data at any point after that call starts.
            InstrumentDataRequest req = make_request();
            req.Subscribe2RT = needRT;
            // Bars outside the requested range are kept, not filtered out.
            req.FilterOutOfRangeData = false;
            Request = req;

            // The result is kept so that Dispose can end the load and release it.
            loader_result = DataLoader.BeginLoadData(Request, load_result, null);
        }

        #endregion Constructors

        #region Public properties

        /// <summary>
        /// Timeout for loading data
        /// </summary>
        public TimeSpan WaitLoadTimeout
        {
            get { return wait_timeout; }

            set { wait_timeout = value; }
        }

        #endregion Public properties

        #region Public methods

        /// <summary>
        /// Releases the data request of the instrument.
        /// </summary>
        public override void Dispose()
        {
            // Repeated calls do nothing. The flag is set before any release work, so a second call
            // made during disposal also returns at once.
            if (disposed)
            {
                return;
            }

            disposed = true;

            // Call base class dispose.
            base.Dispose();

            // Dispose any managed resources.
            if (loader_result != null && DataLoader != null)
            {
                // The request is ended with the loader before the result object itself is
                // disposed.
                DataLoader.EndLoadData(loader_result);
            }

            IDisposable disposable = loader_result as IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
            }
            // Clearing the field stops any later path from ending or disposing the same result
            // twice.
            loader_result = null;
        }

        #endregion Public methods

        #region Protected methods

        /// <summary>
        /// Checks if data loded for the instrument
        /// </summary>
        protected override void check_for_data_loaded()
        {
            // A timeout here surfaces as TimeoutException to whoever asked for data.
            if (!WaitLoaded(WaitLoadTimeout))
            {
                throw new TimeoutException();
            }
        }

        #endregion Protected methods

        #region Private methods

        /// <summary>
        /// Polls every 10 ms until the history has loaded or the timeout passes, measured from
        /// DateTime.Now. With the 30 second default this is at most about 3000 polls. A zero or
        /// negative timeout skips the loop and just returns the current state.
        /// </summary>
        private bool WaitLoaded(TimeSpan timeout)
        {
            DateTime startTime = DateTime.Now;
            while (!loaded && (DateTime.Now - startTime < timeout))
            {
                Thread.Sleep(10);
            }

            return loaded;
        }

        /// <summary>
        /// The symbol info from the base instrument is reused with only its name changed. The other
        /// overloads pass string.Empty as the name.
        /// </summary>
        private static MTPA_MCSymbolInfo2 create_symbol(IInstrument b, string instrumentName)
        {
            MTPA_MCSymbolInfo2 sym = b.Info.ASymbolInfo2;
            sym.SymbolName = instrumentName;
            return sym;
        }

        private Bar get_data(IDataLoaderResult result)
        {
            // The live bar is taken from RTData when it is set, and otherwise from the Bar part of
            // RTData2.
            return result.RTData == null ? result.RTData2.Value.Bar : result.RTData.Value;
        }

        /// <summary>
        /// Callback from the data loader, which may run on another thread. Every change to m_data
        /// happens under lock(this), so readers that take the same lock see a whole list. Any
        /// exception is traced and swallowed, so one bad event never stops later updates from
        /// arriving.
        /// </summary>
        private void load_result(IDataLoaderResult result)
        {
            try
            {
                switch (result.Event)
                {
                    // A history load replaces the bar list as a whole. Bars come from Data, or
                    // from Data2 with only the Bar part of each price level kept.
                    case DataLoadedEvent.Data:
                        Bar[] data = result.Data;
                        if (data == null && result.Data2 != null)
                        {
                            data = new List<BarPriceLevels>(result.Data2).ConvertAll(
                                d => d.Bar).ToArray();
                        }

                        if (data != null)
                        {
                            lock (this)
                            {
                                m_data.Clear();
                                m_data.AddRange(data);
                            }
                        }

                        // This is set even when neither Data nor Data2 held bars, so a waiting
                        // caller stops waiting and sees whatever list is already there.
                        loaded = true;
                        break;

                    // A new live bar is appended after the history.
                    case DataLoadedEvent.NewRTData:
                        lock (this)
                        {
                            m_data.Add(get_data(result));
                        }

                        break;

                    // An update to the bar still forming overwrites the last bar. If no bar exists
                    // yet, it is appended, so the list never stays empty after an update.
                    case DataLoadedEvent.RTDataChanged:
                        lock (this)
                        {
                            if (m_data.Count == 0)
                            {
                                m_data.Add(get_data(result));
                            }
                            else
                            {
                                m_data[m_data.Count - 1] = get_data(result);
                            }
                        }

                        break;
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceError(ex.ToString());
            }
        }

        #endregion Private methods
    }
}
