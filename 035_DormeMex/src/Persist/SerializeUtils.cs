/*
 * Turns a serializable object into a base64 string with BinaryFormatter and back. Save writes the
 * object graph to a memory stream and encodes the stream's bytes. Load decodes the string and
 * deserializes one object from the decoded bytes.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace DormeMex.Persist
{
    /// <summary>Keeps an object in a settings string: BinaryFormatter bytes as base64.</summary>
    public static class SerializeUtils
    {
        public static string Save(object _data)
        {
            // A null object gives a null string, not an exception.
            if (_data == null)
                return null;
            using (MemoryStream ms = new MemoryStream())
            {
                new BinaryFormatter().Serialize(ms, _data);
                return Convert.ToBase64String(ms.ToArray());
            }
        }

        public static object Load(string _data)
        {
            // A null string makes Convert.FromBase64String throw ArgumentNullException, and text
            // that is not base64 makes it throw FormatException.
            using (MemoryStream ms = new MemoryStream(Convert.FromBase64String(_data)))
                return new BinaryFormatter().Deserialize(ms);
        }
    }
}
