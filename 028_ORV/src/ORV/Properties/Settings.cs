/*
 * Defines application settings for this window, read through a custom provider that keeps them in
 * ORV.config under the product's application data folder. Every property is application-scoped and
 * read-only. Each returns its stored value or the default from its attribute, such as
 * "SpreadSheet" for RegTableInfo. Access goes through the single synchronized Default instance.
 */
using System.Configuration;
using System.IO;
using ProductPathInfo;

namespace ORV.Properties {
    
    
    /// <summary>
    /// Passes the Settings type's full name and the config file path to the base provider. The path
    /// is combined once, when the provider is created.
    /// </summary>
    internal class ORSettingsProvider : BrineLia.CustomSettingsProvider {
        public ORSettingsProvider() : base(typeof(Settings).FullName, Path.Combine(ProductPathInfo.ProductPathInfo.ProductApplicationDataPath, "ORV.config")) {}
    }


    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "15.9.0.0")]
    [SettingsProvider(typeof(ORSettingsProvider))]
    public sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        /// <summary>
        /// Synchronized wraps the one instance so that calls from several threads are serialized.
        /// The cast is needed because Synchronized returns the base type.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        /// <summary>
        /// Settings are read through this shared instance rather than through new Settings objects.
        /// </summary>
        public static Settings Default => defaultInstance;

        /// <summary>
        /// The indexer key must match the property name, because ApplicationSettingsBase looks
        /// settings up by that name.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Optimization Result Window")]
        public string RegMain => ((string)(this["RegMain"]));

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("SpreadSheet")]
        public string RegTableInfo => ((string)(this["RegTableInfo"]));

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Chart2D")]
        public string RegChart2D => ((string)(this["RegChart2D"]));

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("IsFastLog")]
        public string RegKeyFastLog => ((string)(this["RegKeyFastLog"]));

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("PathFastLog")]
        public string RegKeyPathFastLog => ((string)(this["RegKeyPathFastLog"]));

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("mcorw.txt")]
        public string FastLogFileName => ((string)(this["FastLogFileName"]));

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Filters")]
        public string RegFilterTable => ((string)(this["RegFilterTable"]));
    }
}
