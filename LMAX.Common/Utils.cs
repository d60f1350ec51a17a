/*
 * Helpers shared by the LMAX server and its callers, for remoting lifetimes, COM references, XML
 * text storage and the order-id format. ToString and FromString are inverse round trips of one
 * type.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace LMAX.Common
{
    public static class Utils
    {
        /// <summary>Remoted objects that live as long as the process, with no lease.</summary>
        public class MarshalByRefObjectInfiniteLifeTime : MarshalByRefObject
        {
            /// <summary>
            /// A null lease means remoting never collects the object while the process lives.
            /// </summary>
            public override object InitializeLifetimeService() { return null; }
        }

        /// <summary>Writes a remoting configuration to a temporary file.</summary>
        public static FileInfo CreateClientCfgFile(string _content)
        {
            // A new GUID in the name keeps concurrent calls from writing the same file; nothing
            // here deletes it.
            string path = Path.Combine(Path.GetTempPath(), "LMAXServerProxy." + Guid.NewGuid().ToString("N") + ".config");
            File.WriteAllText(path, _content);
            return new FileInfo(path);
        }

        public static void FinalReleaseComRef<T>(ref T _ref) where T : class
        {
            // This drops every wrapper reference to the COM object at once. The caller's variable
            // is set to null either way.
            if (_ref != null && Marshal.IsComObject(_ref))
                Marshal.FinalReleaseComObject(_ref);
            _ref = null;
        }

        public static string ToString<T>(T _value)
        {
            using (StringWriter w = new StringWriter())
            {
                new XmlSerializer(typeof(T)).Serialize(w, _value);
                return w.ToString();
            }
        }

        public static T FromString<T>(string _value)
        {
            using (StringReader r = new StringReader(_value))
                return (T)new XmlSerializer(typeof(T)).Deserialize(r);
        }

        /// <summary>The broker names an order by its instruction id and instrument.</summary>
        public static string OrderID2String(string _instruction_id, long _instrument_id)
        {
            return _instruction_id + "|" + _instrument_id;
        }

        public static void String2OrderID(string _id, out string _instruction_id, out long _instrument_id)
        {
            // Splitting at the last '|' keeps an instruction id that itself holds '|': "A|B|42"
            // gives "A|B" and 42. With no '|', or a non-number after the last one, it throws
            // LMAXException.
            int i = _id.LastIndexOf('|');
            if (i < 0 || !long.TryParse(_id.Substring(i + 1), out _instrument_id))
                throw new LMAXException("bad order id " + _id);
            _instruction_id = _id.Substring(0, i);
        }
    }
}
