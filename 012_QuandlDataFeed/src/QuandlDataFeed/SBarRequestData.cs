/*
 * Holds the state of one bar request for a symbol and exchange pair, carried between asynchronous
 * calls.
 */
using System;
using IxteTo;
using IxteTo.DataFeeds;
using QuandlServerProxy;

namespace QuandlDataFeed
{
    /// <summary>
    /// our request information, just used for async calling
    /// </summary>
    public class SBarRequestData
    {
        public int m_ID;
        public string m_Symbol;
        public string m_Exchange;
        public int m_Field;
        public int m_Resolution;
        public DateTime m_start;
        public DateTime m_finish;
        public bool m_started;
        public ConnectionStatus m_status;

        /// <summary>
        /// Computed on every read, so it follows any later change to symbol or exchange.
        /// </summary>
        public string Key { get { return IxteTo.Utils.GetSymbolKey(m_Symbol, m_Exchange); } }

        /// <summary>
        /// Starts unassigned: ID -1, not started, offline, both dates MinValue.
        /// </summary>
        public SBarRequestData(string symbol, string exchange)
        {
            m_Symbol = symbol;
            m_Exchange = exchange;
            m_ID = -1;
            m_started = false;
            m_Field = 0;
            m_finish = m_start = DateTime.MinValue;
            m_Resolution = 0;
            m_status = ConnectionStatus.eCS_OFFLINE;
        }
    }
}
