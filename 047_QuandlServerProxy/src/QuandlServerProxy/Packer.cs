using System.IO;
using ProtoBuf;

namespace QuandlServerProxy
{
    /// <summary>
    /// Packs the arrays that the server hands back through TOnResult (bars, symbol infos) with
    /// protobuf, and unpacks them on the other side.
    /// </summary>
    public static class Packer
    {
        public static byte[] ProtoPack<T>(T[] items)
        {
            using (var stream = new MemoryStream())
            {
                Serializer.Serialize(stream, items);
                return stream.ToArray();
            }
        }

        public static T[] ProtoUnPack<T>(byte[] data)
        {
            using (var stream = new MemoryStream(data))
            {
                return Serializer.Deserialize<T[]>(stream) ?? new T[0];
            }
        }
    }
}
