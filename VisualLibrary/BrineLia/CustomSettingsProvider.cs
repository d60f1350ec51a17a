/*
 * Keeps application settings in an XML file at a given path, in one settings element found by its
 * name attribute. Reads go through LoadSection, which gives an empty section when the file is
 * missing or unreadable or has no such section. Writes reload the whole file, add the root,
 * section and setting elements as needed, and save it again, so other sections in the same file
 * are kept. Values are stored as their serialized strings.
 */
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace BrineLia
{
    /// <summary>
    /// Keeps application settings in an XML file of the caller's choosing (instead of the user.config
    /// that the default provider picks). The file holds one element per setting under the settings'
    /// name: &lt;settings&gt;&lt;setting name="..."&gt;value&lt;/setting&gt;&lt;/settings&gt;.
    /// </summary>
    public class CustomSettingsProvider : SettingsProvider
    {
        private readonly string _settingsName;
        private readonly string _filePath;

        public CustomSettingsProvider(string settingsName, string filePath)
        {
            _settingsName = settingsName;
            _filePath = filePath;
        }

        public override string ApplicationName
        {
            get { return _settingsName; }
            // The setter does nothing: the name is always the settingsName passed to the
            // constructor.
            set { }
        }

        public override string Name => GetType().Name;

        public override void Initialize(string name, NameValueCollection config)
        {
            // Falls back to the type name when the framework passes no name.
            base.Initialize(string.IsNullOrEmpty(name) ? Name : name, config);
        }

        private XElement LoadSection()
        {
            try
            {
                if (File.Exists(_filePath))
                {
                    var root = XDocument.Load(_filePath).Root;
                    var section = root?.Elements("settings").FirstOrDefault(e => (string)e.Attribute("name") == _settingsName);
                    if (section != null) return section;
                }
            }
            catch (Exception)
            {
            }
            // This detached, empty section makes a missing file, bad XML or an absent section look
            // the same to the caller: no property gets a stored value, so each one keeps its
            // default.
            return new XElement("settings", new XAttribute("name", _settingsName));
        }

        public override SettingsPropertyValueCollection GetPropertyValues(SettingsContext context, SettingsPropertyCollection collection)
        {
            var section = LoadSection();
            var values = new SettingsPropertyValueCollection();
            foreach (SettingsProperty property in collection)
            {
                // IsDirty is set to false so that values just loaded do not count as changes.
                var value = new SettingsPropertyValue(property) { IsDirty = false };
                // If names repeat, the first matching element wins.
                var stored = section.Elements("setting").FirstOrDefault(e => (string)e.Attribute("name") == property.Name);
                if (stored != null)
                    value.SerializedValue = stored.Value;
                values.Add(value);
            }
            return values;
        }

        public override void SetPropertyValues(SettingsContext context, SettingsPropertyValueCollection collection)
        {
            XDocument document;
            try
            {
                document = File.Exists(_filePath) ? XDocument.Load(_filePath) : null;
            }
            catch (Exception)
            {
                document = null;
            }
            // An unreadable file, like a missing one or one with no root, is replaced by a new
            // configuration document, so its old content is lost on save.
            if (document?.Root == null)
                document = new XDocument(new XElement("configuration"));
            var section = document.Root.Elements("settings").FirstOrDefault(e => (string)e.Attribute("name") == _settingsName);
            if (section == null)
            {
                section = new XElement("settings", new XAttribute("name", _settingsName));
                document.Root.Add(section);
            }
            foreach (SettingsPropertyValue value in collection)
            {
                var stored = section.Elements("setting").FirstOrDefault(e => (string)e.Attribute("name") == value.Name);
                if (stored == null)
                {
                    stored = new XElement("setting", new XAttribute("name", value.Name));
                    section.Add(stored);
                }
                // A serialized value that is not a string is written as empty text.
                stored.Value = value.SerializedValue as string ?? string.Empty;
            }
            var dir = Path.GetDirectoryName(_filePath);
            // Creates the parent folder if needed. A bare file name has no directory part, so no
            // folder is created for it.
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
            document.Save(_filePath);
        }
    }
}
