namespace ResourcesManaged.Properties
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.Resources;
    using System.Runtime.CompilerServices;

    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0"), DebuggerNonUserCode]
    public class DataServerResource
    {
        private static CultureInfo resourceCulture;
        private static ResourceManager resourceMan;

        internal DataServerResource()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    ResourceManager manager = new ResourceManager("ResourcesManaged.Properties.DataServerResource", typeof(DataServerResource).Assembly);
                    resourceMan = manager;
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        public static string ErrorSwitchStep1_1
        {
            get
            {
                return ResourceManager.GetString("ErrorSwitchStep1_1", resourceCulture);
            }
        }

        public static string ErrorSwitchStep1_2
        {
            get
            {
                return ResourceManager.GetString("ErrorSwitchStep1_2", resourceCulture);
            }
        }

        public static string ErrorSwitchStep1_3
        {
            get
            {
                return ResourceManager.GetString("ErrorSwitchStep1_3", resourceCulture);
            }
        }

        public static string ErrorSwitchStep2_1
        {
            get
            {
                return ResourceManager.GetString("ErrorSwitchStep2_1", resourceCulture);
            }
        }

        public static string ErrorSwitchStep2_2
        {
            get
            {
                return ResourceManager.GetString("ErrorSwitchStep2_2", resourceCulture);
            }
        }

        public static string ErrorSwitchStep2_3
        {
            get
            {
                return ResourceManager.GetString("ErrorSwitchStep2_3", resourceCulture);
            }
        }

        public static string ErrorSwitchStep2_4
        {
            get
            {
                return ResourceManager.GetString("ErrorSwitchStep2_4", resourceCulture);
            }
        }

        public static string ErrorSwitchStep2_5
        {
            get
            {
                return ResourceManager.GetString("ErrorSwitchStep2_5", resourceCulture);
            }
        }

        public static string ErrorSwitchStep2_6
        {
            get
            {
                return ResourceManager.GetString("ErrorSwitchStep2_6", resourceCulture);
            }
        }

        public static string ErrorSwitchStep3_1
        {
            get
            {
                return ResourceManager.GetString("ErrorSwitchStep3_1", resourceCulture);
            }
        }

        public static string ErrorSwitchStep3_2
        {
            get
            {
                return ResourceManager.GetString("ErrorSwitchStep3_2", resourceCulture);
            }
        }

        public static string ErrorSwitchStep3_3
        {
            get
            {
                return ResourceManager.GetString("ErrorSwitchStep3_3", resourceCulture);
            }
        }

        public static string ErrorSwitchStep4_1
        {
            get
            {
                return ResourceManager.GetString("ErrorSwitchStep4_1", resourceCulture);
            }
        }

        public static string ErrorSwitchStep4_2
        {
            get
            {
                return ResourceManager.GetString("ErrorSwitchStep4_2", resourceCulture);
            }
        }

        public static string ErrorSwitchStep5_1
        {
            get
            {
                return ResourceManager.GetString("ErrorSwitchStep5_1", resourceCulture);
            }
        }

        public static string ErrorSwitchStep5_2
        {
            get
            {
                return ResourceManager.GetString("ErrorSwitchStep5_2", resourceCulture);
            }
        }

        public static string ErrorSwitchStep5_3
        {
            get
            {
                return ResourceManager.GetString("ErrorSwitchStep5_3", resourceCulture);
            }
        }

        public static string ErrorSwitchStep6_1
        {
            get
            {
                return ResourceManager.GetString("ErrorSwitchStep6_1", resourceCulture);
            }
        }

        public static string ErrorSwitchStep7_1
        {
            get
            {
                return ResourceManager.GetString("ErrorSwitchStep7_1", resourceCulture);
            }
        }

        public static string ErrorSwithServerMode
        {
            get
            {
                return ResourceManager.GetString("ErrorSwithServerMode", resourceCulture);
            }
        }

        public static string Offline
        {
            get
            {
                return ResourceManager.GetString("Offline", resourceCulture);
            }
        }

        public static string OfflineDesc
        {
            get
            {
                return ResourceManager.GetString("OfflineDesc", resourceCulture);
            }
        }

        public static string Online
        {
            get
            {
                return ResourceManager.GetString("Online", resourceCulture);
            }
        }

        public static string OnlineDesc
        {
            get
            {
                return ResourceManager.GetString("OnlineDesc", resourceCulture);
            }
        }

        public static string OnlineDownloadData
        {
            get
            {
                return ResourceManager.GetString("OnlineDownloadData", resourceCulture);
            }
        }

        public static string SaveRTMinuteBar
        {
            get
            {
                return ResourceManager.GetString("SaveRTMinuteBar", resourceCulture);
            }
        }

        public static string SaveRTMinuteBar_Info
        {
            get
            {
                return ResourceManager.GetString("SaveRTMinuteBar_Info", resourceCulture);
            }
        }

        public static string SaveRTMinuteBar_Question
        {
            get
            {
                return ResourceManager.GetString("SaveRTMinuteBar_Question", resourceCulture);
            }
        }

        public static string ShowOnStart
        {
            get
            {
                return ResourceManager.GetString("ShowOnStart", resourceCulture);
            }
        }

        public static string URI_DisconnectTheSymbols
        {
            get
            {
                return ResourceManager.GetString("URI_DisconnectTheSymbols", resourceCulture);
            }
        }

        public static string URI_DOM
        {
            get
            {
                return ResourceManager.GetString("URI_DOM", resourceCulture);
            }
        }

        public static string URI_ForexBoard
        {
            get
            {
                return ResourceManager.GetString("URI_ForexBoard", resourceCulture);
            }
        }

        public static string URI_PaperTrader
        {
            get
            {
                return ResourceManager.GetString("URI_PaperTrader", resourceCulture);
            }
        }

        public static string URI_Preferences
        {
            get
            {
                return ResourceManager.GetString("URI_Preferences", resourceCulture);
            }
        }

        public static string URI_QuoteManager
        {
            get
            {
                return ResourceManager.GetString("URI_QuoteManager", resourceCulture);
            }
        }

        public static string URI_Scanner
        {
            get
            {
                return ResourceManager.GetString("URI_Scanner", resourceCulture);
            }
        }

        public static string URI_Workspaces
        {
            get
            {
                return ResourceManager.GetString("URI_Workspaces", resourceCulture);
            }
        }
    }
}
