using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace HistoryLoaderLib
{
    /// <summary>
    /// Implements interface ItsDataSink wich is used as callback by storage server
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    [ComVisible(true)]
    public partial class ResponseListener : tsServer.interop.ItsDataSink
    {
        /// <summary>
        /// Callback
        /// </summary>
        public ProcessStatus OnStatus;

        /// <summary>
        /// Returns data from storage server
        /// </summary>
        /// <param name="Data">object given by COM</param>
        public void DataChanged(object Data)
        {
            // A server callback that arrives before OnStatus is assigned raises an exception back
            // through the COM call rather than being dropped silently.
            if (OnStatus != null)
            {
                OnStatus(Data);
            }
            else
            {
                throw new Exception("Event handler not assigned!");
            }
        }
    }
}
