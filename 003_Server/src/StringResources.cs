// The member of StringResources that ServerProxy reads (no .resx ships): the .NET Remoting client
// configuration of a study server client. {0} names the client's own channel, {1} is the IPC port on
// which the client takes the server's callbacks (events), {2} is the IPC port of the study server.
internal sealed partial class StringResources
{
    internal static string ClientConfigTemplate()
    {
        return
@"<?xml version=""1.0"" encoding=""utf-8""?>
<configuration>
  <system.runtime.remoting>
    <application>
      <client url=""ipc://{2}"">
        <activated type=""PowerLanguage.Server.Factory, PowerLanguage.Studies.Server"" />
      </client>
      <channels>
        <channel ref=""ipc"" name=""{0}"" portName=""{1}"">
          <serverProviders>
            <formatter ref=""binary"" typeFilterLevel=""Full"" />
          </serverProviders>
          <clientProviders>
            <formatter ref=""binary"" />
          </clientProviders>
        </channel>
      </channels>
    </application>
  </system.runtime.remoting>
</configuration>
";
    }
}
