/*
 * Persists window layout and GUI state as user-scoped application settings.
 * PortfolioGUISettingsData is a versioned ISerializable record: GetObjectData writes every field
 * along with the current version. Its deserializing constructor reads the layout fields, then
 * takes newValue and newestValue from the stream, or from fixed upgrade values when the stored
 * version predates them. PortfolioGUISettings turns these objects, and RTGUISettings, into strings
 * through SerializeUtils and keeps each one under its own settings key. A missing or empty key
 * reads as null.
 */
namespace DormeMex.Persist
{
    using PowerLanguage;
    using System.Configuration;
    using DormeMex.Controls;
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Runtime.Serialization;

    [System.Serializable]
    public class PortfolioGUISettingsData : ISerializable
    {
        private const int _PortfolioGUISettingsData_V1_IDS = 22;
        /// <summary>
        /// Field initializers also run before the deserializing constructor, so this stays 3 after
        /// older data is loaded, and GetObjectData then writes version 3.
        /// </summary>
        public int thisClassVersion = 3;
        /// <summary>
        /// A newly constructed object gets 22 here and 23 for newestValue; data upgraded from older
        /// versions can get 33 and 34 instead.
        /// </summary>
        public int newValue = _PortfolioGUISettingsData_V1_IDS;
        public int newestValue = _PortfolioGUISettingsData_V1_IDS + 1;

        private const int _PortfolioGUISettingsData_V2_IDS = 33;

        public Rectangle mainFormRect;
        public FormWindowState windowState;
        public byte[] dockLayout;
        public int gridControlWidth;

        public PortfolioGUISettingsData()
        {
        }
        /// <summary>
        /// The reads are nested: the V2 step first runs the V1 step for the four layout fields,
        /// then this constructor settles newestValue. For example, stored version 1 gives newValue
        /// 33 and newestValue 34; version 2 reads newValue and sets newestValue to 34; version 3
        /// reads both from the stream.
        /// </summary>
        protected PortfolioGUISettingsData(SerializationInfo info, StreamingContext context)
        {
            int _version = info.GetInt32("thisClassVersion");

            PortfolioGUISettingsData_V2(info, context);

            // thisClassVersion is the current 3 here, not the stored value, so only data saved
            // before version 3 takes the default.
            if (thisClassVersion > _version)
            {
                newestValue = _PortfolioGUISettingsData_V2_IDS + 1;
                return;
            }
            newestValue = info.GetInt32("newestValue");
        }
        private void PortfolioGUISettingsData_V2(SerializationInfo info, StreamingContext context)
        {
            int _version = info.GetInt32("thisClassVersion");

            PortfolioGUISettingsData_V1(info, context);
            // newValue exists only in streams written at version 2 or later; reading it from older
            // data would throw SerializationException.
            if (2 > _version)
            {
                newValue = _PortfolioGUISettingsData_V2_IDS;
                return;
            }
            newValue = info.GetInt32("newValue");
        }
        private void PortfolioGUISettingsData_V1(SerializationInfo info, StreamingContext context)
        {
            int _version = info.GetInt32("thisClassVersion");

            // These four entries are read for every version, so every stream must contain them.
            mainFormRect = (Rectangle)info.GetValue("mainFormRect", typeof(Rectangle));
            windowState = (FormWindowState)info.GetValue("windowState", typeof(FormWindowState));
            dockLayout = (byte[])info.GetValue("dockLayout", typeof(byte[]));
            gridControlWidth = info.GetInt32("gridControlWidth");
        }

        /// <summary>
        /// Writing thisClassVersion is what lets the reading side tell which later entries are
        /// present.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("thisClassVersion", thisClassVersion);
            info.AddValue("mainFormRect", mainFormRect);
            info.AddValue("windowState", windowState);
            info.AddValue("dockLayout", dockLayout);
            info.AddValue("gridControlWidth", gridControlWidth);
            info.AddValue("newValue", newValue);
            info.AddValue("newestValue", newestValue);
        }
    }
	/// <summary>
	/// Settings are loaded and saved through the provider type named here, resolved from the AlviZo
	/// assembly.
	/// </summary>
	[SettingsProvider("DormeMex.Persist.RegistrySettingsProvider, AlviZo")]
    public class PortfolioGUISettings : ApplicationSettingsBase
    {
        /// <summary>
        /// Used by the typed properties below to turn an object into the string kept in a settings
        /// key, and back.
        /// </summary>
        private static string ToBase64String(object _data)
        {
            return SerializeUtils.Save(_data);
        }

        private static object FromBase64String(string _data)
        {
            return SerializeUtils.Load(_data);
        }

        /// <summary>
        /// Returns null when GUISettings3 is missing or empty. Otherwise the stored string is
        /// turned back into an object and cast, which throws InvalidCastException if it holds
        /// another type. Assigning this property changes only the in-memory value until Save is
        /// called on the settings object.
        /// </summary>
        public PortfolioGUISettingsData GUISettings
        {
            get
            {
                if (!string.IsNullOrEmpty(GUISettings3))
                    return (PortfolioGUISettingsData)(FromBase64String(GUISettings3));

                return null;
            }
            set
            {
                GUISettings3 = ToBase64String(value);
            }
        }

        public RTGUISettings RTGUISettings
        {
            get
            {
                if (!string.IsNullOrEmpty(RTGUISettings3))
                    return (RTGUISettings)(FromBase64String(RTGUISettings3));
                return null;
            }
            set
            {
                RTGUISettings3 = ToBase64String(value);
            }
        }

		public PortfolioGUISettingsData RTLaqyoutSettings
		{
			get
			{
				if (!string.IsNullOrEmpty(RTLayouts))
					return (PortfolioGUISettingsData)FromBase64String(RTLayouts);
				return null;
			}
			set
			{
				RTLayouts = ToBase64String(value);
			}
		}
		public PortfolioGUISettingsData ATLaqyoutSettings
		{
			get
			{
				if (!string.IsNullOrEmpty(ATLayouts))
					return (PortfolioGUISettingsData)FromBase64String(ATLayouts);
				return null;
			}
			set
			{
				ATLayouts = ToBase64String(value);
			}
		}
		

        /// <summary>
        /// The getter turns SettingsPropertyNotFoundException into null, so a key the provider
        /// doesn't know reads as absent and GUISettings returns null instead of throwing.
        /// </summary>
        [UserScopedSetting()]
        public string GUISettings3
        {
            get
            {
                try
                {
                    return (string)this["GUISettings3"];
                }
                catch (SettingsPropertyNotFoundException)
                {
                    return null;
                }
            }
            set
            {
                this["GUISettings3"] = value;
            }
        }

        /// <summary>
        /// Same null-on-missing read as GUISettings3, backing RTGUISettings.
        /// </summary>
        [UserScopedSetting()]
        public string RTGUISettings3
        {
            get
            {
                try
                {
                    return (string)this["RTGUISettings3"];
                }
                catch (SettingsPropertyNotFoundException)
                {
                    return null;
                }
            }
            set
            {
                this["RTGUISettings3"] = value;
            }
        }

        /// <summary>
        /// Same null-on-missing read, backing RTLaqyoutSettings.
        /// </summary>
        [UserScopedSetting()]
        public string RTLayouts
        {
            get
            {
                try
                {
                    return (string)this["RTLayouts"];
                }
                catch (SettingsPropertyNotFoundException)
                {
                    return null;
                }
            }
            set
            {
                this["RTLayouts"] = value;
            }
        }
        /// <summary>
        /// Same null-on-missing read, backing ATLaqyoutSettings.
        /// </summary>
        [UserScopedSetting()]
        public string ATLayouts
        {
            get
            {
                try
                {
                    return (string)this["ATLayouts"];
                }
                catch (SettingsPropertyNotFoundException)
                {
                    return null;
                }
            }
            set
            {
                this["ATLayouts"] = value;
            }
        }
    }
}
