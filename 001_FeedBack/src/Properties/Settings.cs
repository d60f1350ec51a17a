/*
 * Keeps per-user settings that are loaded and saved by a custom provider: two text values, a
 * first-run flag, a group of boolean toggles, an integer selection and five FBW_ values. Callers
 * reach them through the shared Default instance, which is built once when the type is first used.
 * Each property reads and writes the base class's string-keyed indexer. The getter casts the
 * returned object to the property's type. When the store holds no value, the settings
 * infrastructure converts the DefaultSettingValue string into that type. Changes stay in memory
 * until Save is called on the instance.
 */
namespace FeedBack.Properties {
    
    
    /// <summary>
    /// The SettingsProvider attribute sends loading and saving of every property here to
    /// FeedbackSettingsProvider instead of the default local-file provider. Where the values live
    /// and how they are written therefore depends on that class.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0" +
        ".0")]
    [global::System.Configuration.SettingsProviderAttribute(typeof(FeedbackSettingsProvider))]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// Synchronized wraps the single instance so that indexer reads and writes are thread-safe.
        /// The static initializer runs once, so every caller shares these values.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        /// <summary>
        /// Returns the same shared instance on every call. A new Settings created elsewhere would
        /// not see changes made through this one until they are saved and reloaded.
        /// </summary>
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }

        /// <summary>
        /// The default is an empty string, so an unset name reads as "" and not as a missing value.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public string UserName {
            get {
                // The key must match the property name exactly. A misspelled key makes the indexer
                // throw SettingsPropertyNotFoundException at run time.
                return ((string)(this["UserName"]));
            }
            set {
                // Assigning through the indexer raises SettingChanging, which a handler can
                // cancel, and then PropertyChanged. Nothing is persisted until Save runs.
                this["UserName"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public string UserMail {
            get {
                return ((string)(this["UserMail"]));
            }
            set {
                this["UserMail"] = value;
            }
        }
        
        /// <summary>
        /// The default of True means a user with no stored value reads as first-time until code
        /// sets this to false and saves.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool FirstTime {
            get {
                return ((bool)(this["FirstTime"]));
            }
            set {
                this["FirstTime"] = value;
            }
        }
        
        /// <summary>
        /// This and the other Attach toggles all default to True, so a fresh user starts with every
        /// one of them enabled.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool AttachIndicators {
            get {
                // This is an unboxing cast, so the stored value must be a bool. A value of another
                // type throws InvalidCastException.
                return ((bool)(this["AttachIndicators"]));
            }
            set {
                this["AttachIndicators"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool AttachInstrumentsData {
            get {
                return ((bool)(this["AttachInstrumentsData"]));
            }
            set {
                this["AttachInstrumentsData"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool AttachLogFiles {
            get {
                return ((bool)(this["AttachLogFiles"]));
            }
            set {
                this["AttachLogFiles"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool AttachSignals {
            get {
                return ((bool)(this["AttachSignals"]));
            }
            set {
                this["AttachSignals"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool AttachWspData {
            get {
                return ((bool)(this["AttachWspData"]));
            }
            set {
                this["AttachWspData"] = value;
            }
        }
        
        /// <summary>
        /// Defaults to True like the Attach toggles, but it is a separate flag, so changing the
        /// toggles leaves it unchanged.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool UploadData {
            get {
                return ((bool)(this["UploadData"]));
            }
            set {
                this["UploadData"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool AttachApplicationState {
            get {
                return ((bool)(this["AttachApplicationState"]));
            }
            set {
                this["AttachApplicationState"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool AttachScreenshot {
            get {
                return ((bool)(this["AttachScreenshot"]));
            }
            set {
                this["AttachScreenshot"] = value;
            }
        }
        
        /// <summary>
        /// Defaults to 0. No range is enforced here, so any int, including a negative one, can be
        /// stored and returned.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int SelectedFeedbackType {
            get {
                // The stored object must be a boxed int. For example, a long or a string under
                // this key would throw InvalidCastException.
                return ((int)(this["SelectedFeedbackType"]));
            }
            set {
                this["SelectedFeedbackType"] = value;
            }
        }
        
        /// <summary>
        /// Defaults to True, the same as the other Attach toggles.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool AttachMinidump {
            get {
                return ((bool)(this["AttachMinidump"]));
            }
            set {
                this["AttachMinidump"] = value;
            }
        }
        
        /// <summary>
        /// The default string "525" is converted to the double 525.0. Nothing here checks that the
        /// value is positive.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("525")]
        public double FBW_Width {
            get {
                return ((double)(this["FBW_Width"]));
            }
            set {
                this["FBW_Width"] = value;
            }
        }
        
        /// <summary>
        /// The default string "700" becomes 700.0. As with width, nothing here enforces a minimum.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("700")]
        public double FBW_Height {
            get {
                return ((double)(this["FBW_Height"]));
            }
            set {
                this["FBW_Height"] = value;
            }
        }
        
        /// <summary>
        /// Defaults to 0. Any double, including a negative one, is accepted.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public double FBW_Top {
            get {
                return ((double)(this["FBW_Top"]));
            }
            set {
                this["FBW_Top"] = value;
            }
        }
        
        /// <summary>
        /// Defaults to 0, the same as FBW_Top, and likewise has no bounds check.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public double FBW_Left {
            get {
                return ((double)(this["FBW_Left"]));
            }
            set {
                this["FBW_Left"] = value;
            }
        }
        
        /// <summary>
        /// This value is stored as a plain string that defaults to "Normal". No validation happens
        /// here, so a reader must parse it and handle text it does not recognize.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Normal")]
        public string FBW_WindowState {
            get {
                return ((string)(this["FBW_WindowState"]));
            }
            set {
                this["FBW_WindowState"] = value;
            }
        }
    }
}
