using System.IO;
using System.Xml.Serialization;
using Microsoft.Win32;

namespace PortfolioCommon
{
    /// <summary>Where the portfolio programs keep their settings in the registry.</summary>
    public static class RegistryUtils
    {
        public static string SubKeyPath { get { return ProductPathInfo.ProductPathInfo.ProductRegistry + @"\Portfolio"; } }

        /// <summary>Keeps an object as XML text in the named value under SubKeyPath.</summary>
        public static void SaveParam<T>(string name, T value)
        {
            using (StringWriter w = new StringWriter())
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(SubKeyPath))
            {
                new XmlSerializer(typeof(T)).Serialize(w, value);
                key.SetValue(name, w.ToString());
            }
        }

        /// <summary>The object kept under the name, or the default when there is none.</summary>
        public static T LoadParam<T>(string name, T defaultValue)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(SubKeyPath))
            {
                string text = key == null ? null : key.GetValue(name) as string;
                if (text == null)
                    return defaultValue;
                using (StringReader r = new StringReader(text))
                    return (T)new XmlSerializer(typeof(T)).Deserialize(r);
            }
        }
    }
}
