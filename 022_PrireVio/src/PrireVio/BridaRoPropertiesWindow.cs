/*
 * Acts as the host's COM properties window for the plugin. ShowProperties opens the
 * BridaRoSettings dialog and, on OK, writes its endpoints and simulated flag into the host.
 * SetDefaultProperties loads saved settings through Utils.ReadSettings, falls back to fixed
 * localhost endpoints if that read fails, and then clears the simulated flag unless a separate
 * SimulatedVisible setting reads true.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using IxteTo.GuidsDefinitions;
using IxteTo;
using ATPluginInterfaceInterop;

namespace PrireVio
{
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Guid(GUIDS.CLSID_DEFINE_PropWindow)]			
	[ComVisible(true)]
    public sealed class BridaRoPropertiesWindow : MTPA_ITradingPluginPropertiesWindow2
	{
		#region Properties
        public System.Boolean ShowProperties(System.UInt64 ParentHWND, MTPA_HOST_ITradingPlugin Host, MTPA_MCSymbolInfo2 MCSymbolInfo)
        {
			BridaRoSettings f = new BridaRoSettings();
         	
			DialogResult res = f.ShowDialog(Control.FromHandle((IntPtr)(long)ParentHWND));
			
			// Only OK hands the form's values to the host; Cancel leaves the host's values as they
			// were.
			if (res == DialogResult.OK)
			{
				Host.ConnectionParams = f.GetSettings();
				Host.TraderAdditionalParams  = f.GetSimulated();

            }
            else if (res != DialogResult.Cancel)
			{
				// Any dialog result other than OK or Cancel is reported as a COMException with
				// error code 1; both handled results return true.
				throw new COMException(string.Empty, 1);
			}
            return true;
		}

		public bool SetDefaultProperties(MTPA_HOST_ITradingPlugin Host, MTPA_MCSymbolInfo2 MCSymbolInfo)
		{
            SConnectionParams prms = new SConnectionParams();

            string[] prmRes = null;

            // The keys are read in this order, so prmRes[0] through prmRes[4] map to TCP address,
            // TCP port, HTTP address, HTTP port and Simulated.
            bool isRead = Utils.ReadSettings( new[] {
                Utils.PropName_TCPAddress,
                Utils.PropName_TCPPort,
                Utils.PropName_HttpAddress,
                Utils.PropName_HttpPort,
                Utils.PropName_Simulated
            }, ref prmRes);

            var simulated = false;

            if (false == isRead) {
                // Defaults when the read fails: TCP localhost:5333, HTTP localhost:8333, simulated
                // off.
                prms.m_IP = "localhost";
                prms.m_port = 5333;
                prms.m_http_IP = "localhost";
                prms.m_http_port = 8333;
                simulated = false;

            } else {
                prms.m_IP = prmRes[0];
                // UInt16.Parse throws on non-numeric or out-of-range text such as "70000", and
                // that exception leaves this method.
                prms.m_port = UInt16.Parse(prmRes[1]);
                prms.m_http_IP = prmRes[2];
                prms.m_http_port = UInt16.Parse(prmRes[3]);

                // If the text is not a valid bool, TryParse sets simulated to false.
                bool.TryParse(prmRes[4], out simulated);
            }


            // Read simulated visible
            try {
                string[] isVisibleParams = null;
                bool isVisibleSimulatedRead = Utils.ReadSettings(new[] { "SimulatedVisible" }, ref isVisibleParams);

                // The match ignores case ("True" counts), and a failed read counts as not visible.
                bool isVisibleSimulated = isVisibleSimulatedRead && isVisibleParams[0].ToLower() == "true";
                // A saved Simulated=true is overridden to false whenever the flag is hidden.
                if (false == isVisibleSimulated) {
                    simulated = false;
                }
            } catch (Exception ex) {
                // The exception is only traced, and simulated keeps whatever value it had when the
                // exception occurred.
                Trace.TraceInformation("Exception during retrieving simulated default params: {0}", ex.Message);
            }

            Host.ConnectionParams = prms;

            AdditionalParams prms1 = new AdditionalParams();
            prms1.Simulated = simulated;

            Host.TraderAdditionalParams = prms1;
            return true;
		}

		#endregion Properties


	}
}
