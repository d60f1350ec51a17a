/*
 * Stores application settings in the registry under one shared subkey. User-scoped properties go
 * to the current-user hive and all others to the local-machine hive. Values are written and read
 * as serialized values keyed by property name, with no conversion here.
 */
using System;
using System.Configuration;
using System.Linq;
using Microsoft.Win32;
using System.Windows.Forms;
using PortfolioCommon;

namespace DormeMex.Persist
{
    public class RegistrySettingsProvider : SettingsProvider
    {
        /// <summary>
        /// The name always comes from the WinForms product name, and assignments are ignored.
        /// </summary>
        public override string ApplicationName
        {
            get
            {
                return Application.ProductName;
            }
            set
            {
                 
            }
        }

        public RegistrySettingsProvider()
        {
        }

        public override void Initialize(string name, System.Collections.Specialized.NameValueCollection col)
        {
            // The supplied provider name is dropped, and ApplicationName is passed to the base
            // instead.
            base.Initialize(ApplicationName, col);
        }

         
        public override void SetPropertyValues(SettingsContext context, SettingsPropertyValueCollection propvals)
        {
            // Null entries and entries with no serialized value are skipped, so setting a property
            // to null leaves whatever is already stored.
            foreach (SettingsPropertyValue value in propvals)
            {
                if (value == null)
                    continue;
                if (value.SerializedValue == null)
                    continue;
 
                this.GetRegKey(value.Property).SetValue(value.Name, value.SerializedValue);
            }
        }

         
        public override SettingsPropertyValueCollection GetPropertyValues(SettingsContext context, SettingsPropertyCollection props)
        {
            SettingsPropertyValueCollection values = new SettingsPropertyValueCollection();
            foreach (SettingsProperty prop in props)
            {
                SettingsPropertyValue pv = new SettingsPropertyValue(prop);
                pv.IsDirty = false;
                // A name missing from the key gives a null serialized value, and IsDirty false
                // marks every loaded value as unchanged.
                pv.SerializedValue = this.GetRegKey(prop).GetValue(prop.Name);
                values.Add(pv);
            }

            return values;
        }

        private RegistryKey GetRegKey(SettingsProperty prop)
        {
            // CreateSubKey opens the subkey if it exists or creates it, and returns it writable,
            // so reads and writes both go through this one call.
            var basekey = this.IsUserScoped(prop) ? Registry.CurrentUser : Registry.LocalMachine;
            var key = basekey.CreateSubKey(RegistryUtils.SubKeyPath);
            return key;
        }

        private bool IsUserScoped(SettingsProperty prop)
        {
            // A property counts as user-scoped when any of its attribute values is a
            // UserScopedSettingAttribute; every other property goes to the local-machine hive.
            bool isuserscoped = prop.Attributes.Cast<System.Collections.DictionaryEntry>().Select(d => (Attribute)d.Value).OfType<UserScopedSettingAttribute>().Any();
            return isuserscoped;
        }
    }
}
