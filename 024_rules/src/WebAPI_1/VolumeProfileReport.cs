/*
 * This protobuf-net reply to a volume profile request carries its request_id, a numeric
 * result_code and a repeated list of VolumeProfileItem entries. It also has three optional fields:
 * a UTC time bound, a text message and a truncated flag. Each optional field declares a
 * DefaultValue, so protobuf-net omits it on write when it holds that default and restores the
 * default when it is absent. The nested ResultCode enum lists named codes with explicit wire
 * values.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace WebAPI_1
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"VolumeProfileReport")]
    public class VolumeProfileReport : global::ProtoBuf.IExtensible
    {
        private uint _request_id;
        /// <summary>
        /// result_code is stored as a plain uint, so a decoded value is not checked against
        /// ResultCode or any enum.
        /// </summary>
        private uint _result_code;
        /// <summary>
        /// The item list is created once and has no setter; items are added to it in place.
        /// </summary>
        private readonly global::System.Collections.Generic.List<WebAPI_1.VolumeProfileItem> _volume_profile_items = new global::System.Collections.Generic.List<WebAPI_1.VolumeProfileItem>();
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"request_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint request_id
        {
            get { return _request_id; }
            set { _request_id = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"result_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint result_code
        {
            get { return _result_code; }
            set { _result_code = value; }
        }
        [global::ProtoBuf.ProtoMember(3, Name = @"volume_profile_items", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<WebAPI_1.VolumeProfileItem> volume_profile_items
        {
            get { return _volume_profile_items; }
        }

        private long _up_to_utc_time;
        /// <summary>
        /// up_to_utc_time uses TwosComplement, so a negative long takes ten bytes on the wire. A
        /// value of 0 is omitted on write.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"up_to_utc_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long up_to_utc_time
        {
            get { return _up_to_utc_time; }
            set { _up_to_utc_time = value; }
        }
        /// <summary>
        /// text_message starts as "" rather than null. An empty message is omitted on write, and
        /// reading a message without this field leaves it "".
        /// </summary>
        private string _text_message = "";
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"text_message", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string text_message
        {
            get { return _text_message; }
            set { _text_message = value; }
        }
        private bool _truncated;
        /// <summary>
        /// A false truncated value is not written, so its absence reads back as false.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"truncated", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool truncated
        {
            get { return _truncated; }
            set { _truncated = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        /// <summary>
        /// Each member's ProtoEnum Value equals its C# value, and the numbers are explicit.
        /// Reordering the members therefore does not change what goes on the wire.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name = @"ResultCode")]
        public enum ResultCode
        {
            [global::ProtoBuf.ProtoEnum(Name = @"SUCCESS", Value = 0)]
            SUCCESS = 0,
            [global::ProtoBuf.ProtoEnum(Name = @"DROPPED", Value = 2)]
            DROPPED = 2,
            [global::ProtoBuf.ProtoEnum(Name = @"DISCONNECTED", Value = 4)]
            DISCONNECTED = 4,
            [global::ProtoBuf.ProtoEnum(Name = @"FAILURE", Value = 101)]
            FAILURE = 101,
            [global::ProtoBuf.ProtoEnum(Name = @"ACCESS_DENIED", Value = 103)]
            ACCESS_DENIED = 103,
            [global::ProtoBuf.ProtoEnum(Name = @"NOT_FOUND", Value = 104)]
            NOT_FOUND = 104,
            [global::ProtoBuf.ProtoEnum(Name = @"OUTSIDE_ALLOWED_RANGE", Value = 105)]
            OUTSIDE_ALLOWED_RANGE = 105,
            [global::ProtoBuf.ProtoEnum(Name = @"REQUEST_LIMIT_VIOLATION", Value = 106)]
            REQUEST_LIMIT_VIOLATION = 106,
        }
    }
}
