/*
 * This protobuf-net message asks for historical orders in a range bounded by from_date and an
 * optional to_date, for the account ids in a repeated list. Unknown fields are kept in
 * extensionObject.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace WebAPI_1
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"HistoricalOrdersRequest")]
    public class HistoricalOrdersRequest : global::ProtoBuf.IExtensible
    {
        private long _from_date;
        private long _to_date;
        private readonly global::System.Collections.Generic.List<int> _account_id = new global::System.Collections.Generic.List<int>();
        /// <summary>
        /// from_date is required and ZigZag-encoded, so negative values stay short on the wire
        /// instead of taking ten bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"from_date", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public long from_date
        {
            get { return _from_date; }
            set { _from_date = value; }
        }
        /// <summary>
        /// With DefaultValue(0), a to_date of 0 is not written, and a reader sees 0 when the field
        /// is absent.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"to_date", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long to_date
        {
            get { return _to_date; }
            set { _to_date = value; }
        }
        /// <summary>
        /// The account ids are a repeated field; an empty list writes nothing.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, Name = @"account_id", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public List<int> account_id
        {
            get { return _account_id; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
