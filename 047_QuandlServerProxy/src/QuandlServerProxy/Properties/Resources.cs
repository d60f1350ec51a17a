namespace QuandlServerProxy.Properties
{
    /// <summary>
    /// The proxy's one text (no resource file of the part survived): the .NET Remoting client
    /// configuration. {0} names the application, {1} the client's own IPC channel (its port takes the
    /// server's callbacks), {2} is the IPC port that the server host (IQuandlServerHost.PortName)
    /// listens on; QuandlServer.QuandlServerCore is activated there.
    /// </summary>
    internal static class Resources
    {
        internal static string App
        {
            get
            {
                return
@"<?xml version=""1.0"" encoding=""utf-8""?>
<configuration>
  <system.runtime.remoting>
    <application name=""QuandlServerProxy_{0}"">
      <channels>
        <channel ref=""ipc"" name=""QuandlServerProxy_{1}"" portName=""{1}"">
          <clientProviders><formatter ref=""binary"" /></clientProviders>
          <serverProviders><formatter ref=""binary"" typeFilterLevel=""Full"" /></serverProviders>
        </channel>
      </channels>
      <client url=""ipc://{2}"">
        <activated type=""QuandlServer.QuandlServerCore, QuandlServer"" />
      </client>
    </application>
  </system.runtime.remoting>
</configuration>
";
            }
        }
    }
}
