/*
 * WCF service reached over a named pipe at a fixed local address. A fresh instance is created for
 * each call and forwards the work to the FTOManager singleton. Show captures the caller's duplex
 * callback channel so the manager can notify that caller later; UnSubscribe passes the parameters
 * back to the manager to drop them.
 */
using System;
using System.ServiceModel;
using FTOProxy.Interface;

namespace FTOProxy.Model
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, 
    MaxItemsInObjectGraph = Int32.MaxValue, 
    ConcurrencyMode = ConcurrencyMode.Reentrant)]
    public class FTOService : IFTOService
    {
        public static EndpointAddress Address = new EndpointAddress(string.Format("net.pipe://localhost/{0}", "8869ed2d-4766-4b93-afa5-e732e235d061"));
        
        /// <summary>
        /// No transport security, and every timeout and size limit set to its maximum, so idle
        /// long-lived connections and large messages are not cut off.
        /// </summary>
        public static NetNamedPipeBinding Binding = new NetNamedPipeBinding(NetNamedPipeSecurityMode.None)
        {
            CloseTimeout = TimeSpan.MaxValue,
            OpenTimeout = TimeSpan.MaxValue,
            ReceiveTimeout = TimeSpan.MaxValue,
            SendTimeout = TimeSpan.MaxValue,
            MaxConnections = 999,
            MaxBufferPoolSize = Int64.MaxValue,
            MaxReceivedMessageSize = Int32.MaxValue,
            MaxBufferSize = Int32.MaxValue,
        };

        private FTOManager _ftoManager
        {
            get
            {
                return FTOManager.Instance;
            }
        }

        public bool Ping()
        {
            return true;
        }

        public void Show(ShowParameters parameters)
        {
            IFTOCallBack callBack = OperationContext.Current.GetCallbackChannel<IFTOCallBack>();
            _ftoManager.Show(parameters, callBack);
        }

        public void UnSubscribe(ShowParameters parameters)
        {
            _ftoManager.UnCheckParametersApp(parameters);
        }
    }
}
