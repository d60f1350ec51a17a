/*
 * A COM-visible properties window for a trading plugin host. ShowProperties, in its MCSymbolInfo2
 * overload, reads the host's connection and trader parameters and loads them into a SettingsVM. It
 * shows SettingsWnd modally over the parent handle and writes back only the groups that changed.
 * It returns whether anything changed, or throws COMException if the dialog is not confirmed.
 * SetDefaultProperties fills absent connection parameters from stored settings and absent trader
 * parameters with empty defaults. Defining TRACE keeps the Trace call compiled in.
 */
#define TRACE

namespace TTATPlugin
{
    using ATPluginInterfaceInterop;
    using System;
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Runtime.InteropServices;
    using IxteTo;
    using TTDataFeedInterop;

    [Guid("41669059-5398-4ff5-ad1b-e5aff70f5f50"), ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    public sealed class TTPropertiesWindow : MTPA_ITradingPluginPropertiesWindow2, MTPA_ITradingPluginPropertiesWindow
    {
        /// <summary>
        /// Created once in the constructor and reused every time the view model asks to show mail
        /// settings.
        /// </summary>
        private ILocalEmailSettingsDlgShow m_mailSender;

        public TTPropertiesWindow()
        {
            // Creates the email settings dialog through COM by CLSID, reached by member name; the
            // constructor throws if that class is not registered.
            this.m_mailSender = new LocalEmailSettingsDlg(Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("{A0E73666-E5A7-40A8-8A15-020164FA6040}"))));
        }

        public bool ShowProperties(ulong ParentHWND, MTPA_HOST_ITradingPlugin Host, MTPA_MCSymbolInfo2 MCSymbolInfo)
        {
            // A null host value gives empty service params; otherwise the boxed struct is unboxed
            // and converted. The unboxing cast throws InvalidCastException if the host holds any
            // other type.
            global::TTATPlugin.TTServiceRef.ConnectionParams param = (Host.ConnectionParams == null) ? new global::TTATPlugin.TTServiceRef.ConnectionParams() : ConnParamsConverter.ToServiceParams((SConnectionParams) Host.ConnectionParams);
            // Absent trader params default to an empty account and TIF 0; TIFDateDays and
            // TIFOADate stay 0.
            global::AdditionalParams addParams = (Host.TraderAdditionalParams == null) ? new global::AdditionalParams { Account = "", TIF = 0 } : ((global::AdditionalParams) Host.TraderAdditionalParams);
            SettingsWnd window = new SettingsWnd();
            IxteTo.SettingsVM sm = new IxteTo.SettingsVM(false, global::TTATPlugin.Resource.TTPropertiesWindow_ShowProperties_Properties_Trading_Technologies_2020);
            // Key and type are copied only when a key exists, so an empty key leaves the view
            // model's own default type.
            if (!string.IsNullOrEmpty(param.AppKey))
            {
                sm.AppKey = param.AppKey;
                sm.SelectedType = (int) param.Type;
            }
            // Account and TIF are loaded only when there is a symbol name or a positive trader id.
            // IsAT marks this mode, and flag2 below requires it, so outside this mode trader
            // params are never written back.
            if (!string.IsNullOrEmpty(MCSymbolInfo.SymbolName) || (Host.TraderId > 0))
            {
                sm.SetAccountProp(addParams.Account);
                sm.SelectedTIF = (int) addParams.TIF;
                // TIF 2 carries a day count that is clamped to 1..1000 (0x3e8). For example, a
                // stored 0 becomes 1 and 1500 becomes 1000.
                if (addParams.TIF == 2)
                {
                    int num2 = addParams.TIFDateDays;
                    if (num2 <= 0)
                    {
                        num2 = 1;
                    }
                    if (num2 > 0x3e8)
                    {
                        num2 = 0x3e8;
                    }
                    sm.GTDDays = num2;
                }
                sm.IsAT = true;
                window.MinHeight = 275.0;
            }
            sm.IsBroker = true;
            sm.MailSettingsDelegate = new SettingsVM.MailSettingsShowEvent(this.OnMailSettings);
            window.DataContext = sm;
            // Setting Owner to the host's window keeps the WPF dialog modal over it. EnsureHandle
            // creates the handle before ShowDialog, so SetHwnd gets a real handle.
            System.Windows.Interop.WindowInteropHelper helper = new System.Windows.Interop.WindowInteropHelper(window) {
                Owner = new IntPtr((long) ParentHWND)
            };
            window.SetHwnd(helper.EnsureHandle());
            window.ShowDialog();
            bool? dialogResult = window.DialogResult;
            // Only an explicit true result saves. False or null falls through to the COMException
            // with error code 1.
            if (dialogResult.GetValueOrDefault() && dialogResult.HasValue)
            {
                global::TTATPlugin.TTServiceRef.ConnectionParams params3 = new global::TTATPlugin.TTServiceRef.ConnectionParams {
                    // The key is trimmed, so a stored key that differs only by surrounding spaces
                    // counts as changed.
                    AppKey = sm.AppKey.Trim(),
                    Type = (ushort) sm.SelectedType
                };
                global::TTATPlugin.TTServiceRef.ConnectionParams params1 = params3;
                // TIFOADate keeps only the date part, as an OLE Automation date (a double of days
                // since 30 Dec 1899).
                global::AdditionalParams addParams2 = new global::AdditionalParams {
                    Account = sm.Account,
                    TIF = (ushort) sm.SelectedTIF,
                    TIFOADate = sm.TIFDate.Date.ToOADate(),
                    TIFDateDays = sm.GTDDays
                };
                global::AdditionalParams params2 = addParams2;
                bool flag = (param.AppKey != params1.AppKey) || (param.Type != params1.Type);
                // Trader params count as changed when the account or TIF differs, or when the
                // stored TIF is 2 and the day count differs. TIFOADate takes no part in this test.
                bool flag2 = sm.IsAT && (((addParams.Account != params2.Account) || (addParams.TIF != params2.TIF)) || ((addParams.TIF == 2) && (addParams.TIFDateDays != params2.TIFDateDays)));
                if (flag)
                {
                    Host.ConnectionParams = ConnParamsConverter.FromServiceParams(params1);
                }
                if (flag2)
                {
                    Host.TraderAdditionalParams = params2;
                }
                // True means at least one of the two groups was written to the host.
                return (flag || flag2);
            }
            throw new COMException(string.Empty, 1);
        }

        public bool SetDefaultProperties(MTPA_HOST_ITradingPlugin Host, MTPA_MCSymbolInfo2 MCSymbolInfo)
        {
            // Connection params are replaced when they are absent or their app key is empty; an
            // existing non-empty key is kept.
            bool flag = Host.ConnectionParams == null;
            SConnectionParams params2 = !flag ? ((SConnectionParams)Host.ConnectionParams) : default(SConnectionParams);
            if (flag || string.IsNullOrEmpty(params2.m_AppKey))
            {
                SConnectionParams params1 = new SConnectionParams();
                string[] settingValues = null;
                // Index 0 is parsed as the key type and index 1 as the app key, matching the order
                // of the names requested. ushort.Parse throws FormatException or OverflowException
                // on a bad stored type, and that exception leaves this method.
                bool flag2 = Utils.ReadSettings(new string[] { IxteTo.Utils.PropName_KeyType, IxteTo.Utils.PropName_AppKey }, ref settingValues, true);
                if (!flag2)
                {
                    params1.m_KeyType = 0;
                    params1.m_AppKey = "";
                }
                else
                {
                    params1.m_KeyType = ushort.Parse(settingValues[0]);
                    params1.m_AppKey = settingValues[1].Trim();
                }
                // Any exception while reading SimulatedVisible is traced and swallowed, so the
                // connection defaults below are still assigned.
                try
                {
                    string[] settVals = null;
                    bool flag3 = Utils.ReadSettings(new string[] { "SimulatedVisible" }, ref settVals, true) && (settVals[0].ToLower() == "true");
                }
                catch (Exception exception)
                {
                    Trace.TraceInformation("Exception during retrieving simulated default params: {0}", new object[] { exception.Message });
                }
                Host.ConnectionParams = params1;
            }
            // Trader params are set only when absent, so existing account and TIF values survive.
            if (Host.TraderAdditionalParams == null)
            {
                Host.TraderAdditionalParams = new global::AdditionalParams { Account = string.Empty, TIF = 0 };
            }
            return true;
        }

        /// <summary>
        /// Both overloads taking the older MTPA_MCSymbolInfo do nothing and report false.
        /// </summary>
        public bool ShowProperties(ulong ParentHWND, MTPA_HOST_ITradingPlugin Host, MTPA_MCSymbolInfo MCSymbolInfo)
        {
            return false;
        }

        public bool SetDefaultProperties(MTPA_HOST_ITradingPlugin Host, MTPA_MCSymbolInfo MCSymbolInfo)
        {
            return false;
        }

        /// <summary>
        /// Reached through SettingsVM.MailSettingsDelegate. It passes parent through unchanged to
        /// the shared dialog, with a fixed caption and a null third argument.
        /// </summary>
        private void OnMailSettings(int parent)
        {
            m_mailSender.Show(parent, "Trading Technologies 2020", null);
        }
    }
}
