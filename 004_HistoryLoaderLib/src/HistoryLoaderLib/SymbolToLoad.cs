/*
 * A request to load history for one instrument. It holds the serialized instrument, interval,
 * request type and field set, along with runtime progress that QueryStatus updates: job timing,
 * outstanding query count and received data count. When QueryCount drops to zero, the object logs,
 * marks itself Finished and stamps JobFinish. Only members marked DataMember are serialized, so
 * the progress state is not.
 */
using System;

using BrineLia;

namespace HistoryLoaderLib
{
    [Serializable]
    [System.Runtime.Serialization.DataContract]
    public class SymbolToLoad
    {
        [System.Runtime.Serialization.DataMember]
        public SymbolInfo m_Symbol = new SymbolInfo();
        [System.Runtime.Serialization.DataMember]
        public Interval m_Interval = new Interval();
        [System.Runtime.Serialization.DataMember]
        public TsBaseEnums.TagRequestType m_RequestType = TsBaseEnums.TagRequestType.Reload;

        #region Fields
        public DateTime JobStart { get; set; }
        public DateTime JobFinish { get; private set; }
        /// <summary>
        /// While JobFinish is earlier than JobStart, elapsed time is measured up to now; this
        /// includes a JobFinish still at its default value. Otherwise it is the fixed span, so a
        /// start at 10:00:00 and a finish at 10:01:30 give 90.
        /// </summary>
        public int Sec
        {
            get
            {
                if (this.JobFinish < this.JobStart)
                    return Convert.ToInt32((DateTime.Now - this.JobStart).TotalSeconds);
                else
                    return Convert.ToInt32((this.JobFinish - this.JobStart).TotalSeconds);
            }
        }

        public void StartJob()
        {
            this.JobStart = DateTime.Now;
        }


        private int m_QueryCount = 0;
        public int QueryCount
        {
            get { return m_QueryCount; }
            // Any assignment of 0 finishes the symbol, including one made before queries are
            // counted. The field initializer bypasses this setter.
            set
            {
                m_QueryCount = value;
                if (value == 0)
                {
                    System.Diagnostics.Trace.TraceInformation("Symbol [{0}, {1}, {2}, {3}] is finished", this.SymbolName,
                                                              this.DataFeedName, this.Exchange, this.Category);
                    this.Finished = true;
                    this.JobFinish = DateTime.Now;
                }
            }
        }
        /// <summary>
        /// Accumulated from the deltas that QueryStatus.DataRecieved forwards.
        /// </summary>
        public int DataRecieved;

        [System.Runtime.Serialization.DataMember]
        public TagHistoryFields     m_Fields;
        public bool Finished { get; private set; }
        public int SymbolID
        {
            get { return this.m_Symbol.SymbolID; }
        }
        public int DataFeed
        {
            get { return this.m_Symbol.DataFeedID; }
        }
        public string DataFeedName
        {
            get { return this.m_Symbol.DataFeedName; }
        }
        public string Exchange
        {
            get { return this.m_Symbol.ExchangeName; }
        }
        public DateTime StartDate
        {
            get { return this.m_Interval.StartDate; }
        }
        public DateTime FinishDate
        {
            get { return this.m_Interval.FinishDate; }
        }
        public string SymbolName
        {
            get { return m_Symbol.SymbolName; }
        }
        public TsBaseEnums.TagTsCategories Category
        {
            get { return m_Symbol.Category; }
        }
        /// <summary>
        /// Reads and writes m_Fields directly, so changes here are serialized with it.
        /// </summary>
        public TagHistoryFields Resolutions
        {
            get { return m_Fields; }
            set { this.m_Fields = value; }
        }
        public TsBaseEnums.TagRequestType RequestType
        {
            get { return m_RequestType; }
        }
        #endregion
    }
}
