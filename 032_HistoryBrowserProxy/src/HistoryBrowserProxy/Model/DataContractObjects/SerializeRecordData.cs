/*
 * Data contract for one log record. All seven properties are data members, so each is serialized,
 * including the record's module as a SerializeLogsModule.
 */
using HistoryBrowserProxy.Model.Logs;
using System;
using System.Runtime.Serialization;

namespace HistoryBrowserProxy.Model.DataContractObjects
{
    [DataContract]
    public class SerializeRecordData
    {
        [DataMember]
        public DateTime RecTime { get; set; }

        [DataMember]
        public string Code { get; set; }

        [DataMember]
        public string StrData { get; set; }

        [DataMember]
        public long IndexFromModule { get; set; }

        [DataMember]
        public int OrderZ { get; set; }

        [DataMember]
        public SerializeLogsModule Module { get; set; }

        [DataMember]
        public string Info { get; set; }
    }
}
