/*
 * Carries a logs path and a process id as a data contract; both are set once by the constructor
 * and can only be read from outside the class.
 */
using System.Runtime.Serialization;
using HistoryBrowserProxy.Interface;

namespace HistoryBrowserProxy.Model.DataContractObjects
{
    [DataContract]
    public class SerializeLogsModule : ILogsModuleBase
    {
        [DataMember]
        public string LogsPath { get; private set; }
        
        [DataMember]
        public int ProcessId { get; private set; }

        /// <summary>
        /// The constructor stores the values without checking them, so a null path or any process
        /// id is kept as given.
        /// </summary>
        public SerializeLogsModule(string logsPath, int processId)
        {
            LogsPath = logsPath;
            ProcessId = processId;
        }
    }
}
