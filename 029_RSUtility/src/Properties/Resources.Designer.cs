namespace RSUtility.Properties {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("RSUtility.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string CUSTOMERSUPPORT_1562 {
            get {
                return ResourceManager.GetString("CUSTOMERSUPPORT_1562", resourceCulture);
            }
        }
        
        internal static string LogFile_Rithmic_RAPI {
            get {
                return ResourceManager.GetString("LogFile_Rithmic_RAPI", resourceCulture);
            }
        }
        
        internal static string MC_10128 {
            get {
                return ResourceManager.GetString("MC_10128", resourceCulture);
            }
        }
        
        internal static string MC_10289 {
            get {
                return ResourceManager.GetString("MC_10289", resourceCulture);
            }
        }
        
        internal static string MC_10330 {
            get {
                return ResourceManager.GetString("MC_10330", resourceCulture);
            }
        }
        
        internal static string MC_11861 {
            get {
                return ResourceManager.GetString("MC_11861", resourceCulture);
            }
        }
        
        internal static string MC_11972 {
            get {
                return ResourceManager.GetString("MC_11972", resourceCulture);
            }
        }
        
        internal static string MC_12423 {
            get {
                return ResourceManager.GetString("MC_12423", resourceCulture);
            }
        }
        
        internal static string MC_12430 {
            get {
                return ResourceManager.GetString("MC_12430", resourceCulture);
            }
        }
        
        internal static string MC_12687 {
            get {
                return ResourceManager.GetString("MC_12687", resourceCulture);
            }
        }
        
        internal static string MC_12948 {
            get {
                return ResourceManager.GetString("MC_12948", resourceCulture);
            }
        }
        
        internal static string MC_13118_MC_20106 {
            get {
                return ResourceManager.GetString("MC_13118_MC_20106", resourceCulture);
            }
        }
        
        internal static string MC_13227_MC_10311 {
            get {
                return ResourceManager.GetString("MC_13227_MC_10311", resourceCulture);
            }
        }
        
        internal static string MC_13355 {
            get {
                return ResourceManager.GetString("MC_13355", resourceCulture);
            }
        }
        
        internal static string MC_13557 {
            get {
                return ResourceManager.GetString("MC_13557", resourceCulture);
            }
        }
        
        internal static string MC_13948 {
            get {
                return ResourceManager.GetString("MC_13948", resourceCulture);
            }
        }
        
        internal static string MC_14095 {
            get {
                return ResourceManager.GetString("MC_14095", resourceCulture);
            }
        }
        
        internal static string MC_14125 {
            get {
                return ResourceManager.GetString("MC_14125", resourceCulture);
            }
        }
        
        internal static string MC_14300_MC_4301 {
            get {
                return ResourceManager.GetString("MC_14300_MC_4301", resourceCulture);
            }
        }
        
        internal static string MC_14659 {
            get {
                return ResourceManager.GetString("MC_14659", resourceCulture);
            }
        }
        
        internal static string MC_14832 {
            get {
                return ResourceManager.GetString("MC_14832", resourceCulture);
            }
        }
        
        internal static string MC_15957 {
            get {
                return ResourceManager.GetString("MC_15957", resourceCulture);
            }
        }
        
        internal static string MC_17200 {
            get {
                return ResourceManager.GetString("MC_17200", resourceCulture);
            }
        }
        
        internal static string MC_18309 {
            get {
                return ResourceManager.GetString("MC_18309", resourceCulture);
            }
        }
        
        internal static string MC_18412 {
            get {
                return ResourceManager.GetString("MC_18412", resourceCulture);
            }
        }
        
        internal static string MC_18869 {
            get {
                return ResourceManager.GetString("MC_18869", resourceCulture);
            }
        }
        
        internal static string MC_18877 {
            get {
                return ResourceManager.GetString("MC_18877", resourceCulture);
            }
        }
        
        internal static string MC_18988 {
            get {
                return ResourceManager.GetString("MC_18988", resourceCulture);
            }
        }
        
        internal static string MC_19081 {
            get {
                return ResourceManager.GetString("MC_19081", resourceCulture);
            }
        }
        
        internal static string MC_19101 {
            get {
                return ResourceManager.GetString("MC_19101", resourceCulture);
            }
        }
        
        internal static string MC_19233 {
            get {
                return ResourceManager.GetString("MC_19233", resourceCulture);
            }
        }
        
        internal static string MC_19682 {
            get {
                return ResourceManager.GetString("MC_19682", resourceCulture);
            }
        }
        
        internal static string MC_20047 {
            get {
                return ResourceManager.GetString("MC_20047", resourceCulture);
            }
        }
        
        internal static string MC_20062_ModifyCancelTimeOut {
            get {
                return ResourceManager.GetString("MC_20062_ModifyCancelTimeOut", resourceCulture);
            }
        }
        
        internal static string MC_20062_OrderStatusDelayWarning {
            get {
                return ResourceManager.GetString("MC_20062_OrderStatusDelayWarning", resourceCulture);
            }
        }
        
        internal static string MC_20062_PlaceTimeOut {
            get {
                return ResourceManager.GetString("MC_20062_PlaceTimeOut", resourceCulture);
            }
        }
        
        internal static string MC_20245_MC_20877 {
            get {
                return ResourceManager.GetString("MC_20245_MC_20877", resourceCulture);
            }
        }
        
        internal static string MC_20381 {
            get {
                return ResourceManager.GetString("MC_20381", resourceCulture);
            }
        }
        
        internal static string MC_20588 {
            get {
                return ResourceManager.GetString("MC_20588", resourceCulture);
            }
        }
        
        internal static string MC_20765 {
            get {
                return ResourceManager.GetString("MC_20765", resourceCulture);
            }
        }
        
        internal static string MC_2080 {
            get {
                return ResourceManager.GetString("MC_2080", resourceCulture);
            }
        }
        
        internal static string MC_20845 {
            get {
                return ResourceManager.GetString("MC_20845", resourceCulture);
            }
        }
        
        internal static string MC_21343 {
            get {
                return ResourceManager.GetString("MC_21343", resourceCulture);
            }
        }
        
        internal static string MC_21366_OPTMaxExecTime_ms {
            get {
                return ResourceManager.GetString("MC_21366_OPTMaxExecTime_ms", resourceCulture);
            }
        }
        
        internal static string MC_21366_OPTTimeout_ms {
            get {
                return ResourceManager.GetString("MC_21366_OPTTimeout_ms", resourceCulture);
            }
        }
        
        internal static string MC_21366_OrderGenerateTimeout_ms {
            get {
                return ResourceManager.GetString("MC_21366_OrderGenerateTimeout_ms", resourceCulture);
            }
        }
        
        internal static string MC_21366_OrderMaxTimeline_ms {
            get {
                return ResourceManager.GetString("MC_21366_OrderMaxTimeline_ms", resourceCulture);
            }
        }
        
        internal static string MC_21366_StudyServerTimeout_ms {
            get {
                return ResourceManager.GetString("MC_21366_StudyServerTimeout_ms", resourceCulture);
            }
        }
        
        internal static string MC_21366_UICheckerTimeout_ms {
            get {
                return ResourceManager.GetString("MC_21366_UICheckerTimeout_ms", resourceCulture);
            }
        }
        
        internal static string MC_22078 {
            get {
                return ResourceManager.GetString("MC_22078", resourceCulture);
            }
        }
        
        internal static string MC_25030 {
            get {
                return ResourceManager.GetString("MC_25030", resourceCulture);
            }
        }
        
        internal static string MC_3360 {
            get {
                return ResourceManager.GetString("MC_3360", resourceCulture);
            }
        }
        
        internal static string MC_3400 {
            get {
                return ResourceManager.GetString("MC_3400", resourceCulture);
            }
        }
        
        internal static string MC_3681 {
            get {
                return ResourceManager.GetString("MC_3681", resourceCulture);
            }
        }
        
        internal static string MC_4656 {
            get {
                return ResourceManager.GetString("MC_4656", resourceCulture);
            }
        }
        
        internal static string MC_4657_MC_12755_MC_19532 {
            get {
                return ResourceManager.GetString("MC_4657_MC_12755_MC_19532", resourceCulture);
            }
        }
        
        internal static string MC_4862 {
            get {
                return ResourceManager.GetString("MC_4862", resourceCulture);
            }
        }
        
        internal static string MC_490 {
            get {
                return ResourceManager.GetString("MC_490", resourceCulture);
            }
        }
        
        internal static string MC_5003_MC_4998 {
            get {
                return ResourceManager.GetString("MC_5003_MC_4998", resourceCulture);
            }
        }
        
        internal static string MC_6166 {
            get {
                return ResourceManager.GetString("MC_6166", resourceCulture);
            }
        }
        
        internal static string MC_7219 {
            get {
                return ResourceManager.GetString("MC_7219", resourceCulture);
            }
        }
        
        internal static string MC_7398 {
            get {
                return ResourceManager.GetString("MC_7398", resourceCulture);
            }
        }
        
        internal static string MC_7534 {
            get {
                return ResourceManager.GetString("MC_7534", resourceCulture);
            }
        }
        
        internal static string MC_9911 {
            get {
                return ResourceManager.GetString("MC_9911", resourceCulture);
            }
        }
        
        internal static string Optimization {
            get {
                return ResourceManager.GetString("Optimization", resourceCulture);
            }
        }
        
        internal static string Shaper {
            get {
                return ResourceManager.GetString("Shaper", resourceCulture);
            }
        }
        
        internal static string StartMsg {
            get {
                return ResourceManager.GetString("StartMsg", resourceCulture);
            }
        }
        
        internal static string Superscanner {
            get {
                return ResourceManager.GetString("Superscanner", resourceCulture);
            }
        }
    }
}
