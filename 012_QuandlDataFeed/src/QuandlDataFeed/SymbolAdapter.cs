using System;

namespace QuandlDataFeed
{
    /// <summary>
    /// Wrapper for quandl symbol information that exposes members needed for lookup in datafeed instrument controller.
    /// 
    /// </summary>
    public class SymbolAdapter
    {

        public QuandlServerProxy.SymbolInfoHelper SymbolInfo { get; private set; }

        public int MCSymbolID { get; set; }

        public string Key
        {
            // Throws if SymbolInfo is null, since the constructor does not check it.
            get { return SymbolInfo.Key; }
        }

        /// <summary>
        /// Int32.MinValue marks an instrument ID not yet assigned.
        /// </summary>
        public SymbolAdapter(QuandlServerProxy.SymbolInfoHelper symbolInfo, int mcSymbolID = Int32.MinValue)
        {
            SymbolInfo = symbolInfo;
            MCSymbolID = mcSymbolID;
        }

        public override string ToString()
        {
            return SymbolInfo.ToString();
        }
    }
}
