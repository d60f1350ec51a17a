/*
 * This protobuf-net message holds a repeated list of OrderStatus entries as field 1. The list is
 * created once and exposed without a setter, so deserialization and callers add to it in place.
 * Unknown fields are kept in extensionObject through IExtensible.
 */
using System;
using System.Collections.Generic;

using ProtoBuf;

namespace WebAPI_1
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"HistoricalOrdersReport")]
    public class HistoricalOrdersReport : global::ProtoBuf.IExtensible
    {
        private readonly global::System.Collections.Generic.List<WebAPI_1.OrderStatus> _order_status = new global::System.Collections.Generic.List<WebAPI_1.OrderStatus>();
        [global::ProtoBuf.ProtoMember(1, Name = @"order_status", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<WebAPI_1.OrderStatus> order_status
        {
            get { return _order_status; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
