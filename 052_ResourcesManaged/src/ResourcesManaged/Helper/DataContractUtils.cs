/*
 * JSON persistence helpers built on DataContractJsonSerializer. Stream overloads do the
 * serializing, and path overloads open or create the file and delegate to them. Saving creates a
 * missing directory and passes it to GrantAccess.
 */
using System.IO;
using System.Runtime.Serialization.Json;

namespace ResourcesManaged.Helper
{
    public static class DataContractUtils
    {
        public static void Save<T>(T _obj, Stream stream)
        {
            DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(T));
            ser.WriteObject(stream, _obj);
        }

        public static void Save<T>(T _obj, string path)
        {
            if (!Directory.Exists(Path.GetDirectoryName(path)))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                BrineLia.FileHelper.GrantAccess(Path.GetDirectoryName(path), true, false, false);
            }

            // File.Create truncates an existing file, so old content is fully replaced.
            using (var fs = File.Create(path))
                Save(_obj, fs);

            // Runs after the using block, once the written file is closed.
            BrineLia.FileHelper.GrantAccess(path, true, false, false);
        }

        public static T Load<T>(Stream stream)
        {
            DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(T));
            return (T)ser.ReadObject(stream);
        }

        public static T Load<T>(string path)
        {
            using (var fs = File.OpenRead(path))
                return Load<T>(fs);
        }
    }
}
