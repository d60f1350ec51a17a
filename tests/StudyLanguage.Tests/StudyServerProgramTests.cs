using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.Remoting;
using PowerLanguage.Common;
using PowerLanguage.Server;
using Xunit;

namespace StudyServerTests
{
    public class StudyServerProgramTests
    {
        public StudyServerProgramTests() { StudyEnv.Init(); }

        [Fact]
        public void TheServerProgramHandsItsFactoryToAClientConfiguredAsTheProxyDoes()
        {
            string port = "study-server-test-" + Guid.NewGuid().ToString("N");
            string exe = Path.Combine(Utils.RootPath, "PowerLanguage.Studies.Server.exe");
            using (StudyEnv.UseStudiesFolder())
            using (Process server = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" " + port)
                { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                try
                {
                    Assert.Contains(port, server.StandardOutput.ReadLine());
                    // Remoting is configured once per domain, so the client runs in a domain of its own.
                    AppDomain client = AppDomain.CreateDomain("study-client", null, new AppDomainSetup { ApplicationBase = Utils.RootPath });
                    try
                    {
                        var probe = (RemoteClient)client.CreateInstanceAndUnwrap(typeof(RemoteClient).Assembly.FullName, typeof(RemoteClient).FullName);
                        Assert.Equal("remote:True ping:True", probe.Connect(port));
                    }
                    finally
                    {
                        AppDomain.Unload(client);
                    }
                }
                finally
                {
                    server.Kill();
                }
            }
        }

        public sealed class RemoteClient : MarshalByRefObject
        {
            /// <summary>What ServerProxy's _initialize_remoting and _create_server_object do, with the given port.</summary>
            public string Connect(string port)
            {
                FileInfo cfg = Utils.CreateClientCfgFile(string.Format(StringResources.ClientConfigTemplate(), Guid.NewGuid(), Guid.NewGuid(), port));
                RemotingConfiguration.Configure(cfg.FullName, false);
                cfg.Delete();
                var srv = (IStudyServer)Activator.CreateInstanceFrom(Path.Combine(Utils.RootPath, "PowerLanguage.Studies.Server.exe"), "PowerLanguage.Server.Factory").Unwrap();
                return "remote:" + RemotingServices.IsTransparentProxy(srv) + " ping:" + ((IStudyServerControl)srv).StudyServerPing(Process.GetCurrentProcess().Id, 5000);
            }
        }
    }
}
