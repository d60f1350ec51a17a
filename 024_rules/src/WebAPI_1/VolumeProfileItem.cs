/*
 * This protobuf-net message holds one price level of a volume profile, with both fields required.
 * The signed price uses ZigZag encoding. The unsigned volume is written as a plain varint, where
 * larger values take more bytes.
 */
using System;
using ProtoBuf;

namespace WebAPI_1
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"VolumeProfileItem")]
    public class VolumeProfileItem : global::ProtoBuf.IExtensible
    {
        private int _price;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"price", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int price
        {
            get { return _price; }
            set { _price = value; }
        }
        private ulong _volume;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"volume", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong volume
        {
            get { return _volume; }
            set { _volume = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
