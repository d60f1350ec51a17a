/*
 * Holds the shared data-loading settings for symbols: a date interval, a bars-back interval, time
 * zone, server mode, interval type and reload type. The constructor applies defaults through
 * MakeDefault. Assign copies every setting from another instance. AssignOnSerialize copies too,
 * but keeps the current server mode and lets each interval's anchor flag decide how that interval
 * is copied.
 */
using System;
using PMAdapterInterface;
using PMAdapterInterface.portfolio;

namespace PortfolioCommon
{
    /// <summary>
    /// Binary serialization of this type writes every instance field, including the hidden backing
    /// fields of the two anchor properties.
    /// </summary>
    [Serializable]
    public class SymbolsCommonSettings : PMAdapterInterface.portfolio.ISymbolsProperties
    {
        SDateInterval m_date_interval;
        SBackInterval m_back_interval;
        TimeZoneMode m_time_zone_mode;
        DataServerMode m_data_server_mode;
        IntervalType m_interval_type;
        /// <summary>
        /// MakeDefault never sets this field, so it stays at the enum's zero value until assigned.
        /// </summary>
        ReloadType m_reload_interval_type;

        private void DefaultDateInterval()        
        { 
            // Both ends are the moment of construction, giving an empty range by default.
            m_date_interval = new SDateInterval { From = DateTime.Now, To = DateTime.Now};
            this.AnchorDateInterval = false;
        }
        private void DefaultBackInterval()
        {
            // Default is 500 bars back, counted from the moment of construction.
            m_back_interval = new SBackInterval {From = DateTime.Now, Count = 500, BT = SBackInterval.BackType.BarsBack };
            this.AnchorBackInterval = false;
        }
        private void DefaultTimeZone()
        {
            m_time_zone_mode = TimeZoneMode.Local;
        }
        private void DefaultServerMode() 
        { 
            m_data_server_mode = DataServerMode.OnDemand; 
        }
        private void DefaultIntervalType() 
        { 
            m_interval_type = IntervalType.Back;    
        }
        public SymbolsCommonSettings() 
        {
            this.MakeDefault();
        }
        /// <summary>
        /// Resets everything except ReloadIntervalType.
        /// </summary>
        public void MakeDefault() 
        {
            this.DefaultDateInterval();
            this.DefaultBackInterval();
            this.DefaultTimeZone();
            this.DefaultServerMode();
            this.DefaultIntervalType();
        }

        /// <summary>
        /// Copy used on the serialization path: server mode stays as it is, and each interval is
        /// copied according to its anchor flag.
        /// </summary>
        public void AssignOnSerialize(SymbolsCommonSettings _other) 
        {
            this.AssignImpl(_other, true);

        }
        public void Assign(SymbolsCommonSettings _other)
        {
            this.AssignImpl(_other, false);
        }
        private void AssignImpl(SymbolsCommonSettings _other, bool _on_serialize) 
        {

            // Anchor flags are copied first because the two interval copies below read them.
            this.AnchorBackInterval = _other.AnchorBackInterval;
            this.AnchorDateInterval = _other.AnchorDateInterval;

            // The second argument is true for a plain Assign; on the serialization path it is the
            // anchor flag just copied. For example, AssignOnSerialize with AnchorDateInterval
            // false passes false here.
            m_date_interval.Assign(_other.DateInterval, !_on_serialize || this.AnchorDateInterval);
            m_back_interval.Assign(_other.BackInterval, !_on_serialize || this.AnchorBackInterval);

            m_time_zone_mode      = _other.TimeZone;

            // Server mode is taken from the other instance only in a plain Assign.
            if (false == _on_serialize)
                m_data_server_mode = _other.ServerMode;


            m_interval_type = _other.IntervalType;
            m_reload_interval_type = _other.ReloadIntervalType;
        }


        public SDateInterval DateInterval
        {
            get { return m_date_interval; }
            set { m_date_interval = value; }
        }
        public SBackInterval BackInterval
        {
            get { return m_back_interval; }
            set { m_back_interval = value; }
        }
        public TimeZoneMode TimeZone
        {
            get { return m_time_zone_mode; }
            set { m_time_zone_mode = value; }
        }
        public DataServerMode ServerMode
        {
            get { return m_data_server_mode; }
            set { m_data_server_mode = value; }
        }
        public IntervalType IntervalType 
        {
            get { return m_interval_type; }
            set { m_interval_type = value; }
        }
        public bool AnchorBackInterval { get; set; }
        public bool AnchorDateInterval { get; set; }
        public ReloadType ReloadIntervalType 
        {
            get { return m_reload_interval_type; }
            set { m_reload_interval_type = value; }
        }

    }
}
