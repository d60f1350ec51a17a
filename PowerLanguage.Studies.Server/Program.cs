using System;
using System.Collections;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Serialization.Formatters;
using System.Threading;
using PowerLanguage.Common;
using PowerLanguage.ServerCore;

namespace PowerLanguage.Server
{
    /// <summary>
    /// The study server that ServerProxy activates: each client gets its own Factory, and all of them
    /// share the one server core.
    /// </summary>
    public sealed class Factory : Stub, IStudyServerControl
    {
        /// <summary>Answers the clients' keep-alive call: the server is up.</summary>
        public bool StudyServerPing(int procID, int timeout_ms)
        {
            return true;
        }
    }

    /// <summary>
    /// Serves Factory over IPC, on the port named by the first argument (the port that the host hands
    /// to ServerProxy as PortName), until the process is ended.
    /// </summary>
    public static class Program
    {
        public const string DefaultPortName = "PowerLanguage.Studies.Server";

        public static void Main(string[] args)
        {
            var props = new Hashtable();
            props["portName"] = args.Length > 0 ? args[0] : DefaultPortName;
            var server_sink = new BinaryServerFormatterSinkProvider { TypeFilterLevel = TypeFilterLevel.Full };
            ChannelServices.RegisterChannel(new IpcChannel(props, new BinaryClientFormatterSinkProvider(), server_sink), false);
            RemotingConfiguration.ApplicationName = string.Empty;
            RemotingConfiguration.RegisterActivatedServiceType(typeof(Factory));
            Console.WriteLine("Study server on ipc://{0}", props["portName"]);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
