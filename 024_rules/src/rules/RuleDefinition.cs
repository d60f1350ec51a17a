/*
 * Defines the rule message and the two message types it nests. A rule carries a required id, any
 * number of tags, an optional expiration timestamp, a list of actions and an optional order-event
 * filter. Each action holds a list of destinations, and the order-event part holds three lists of
 * numbers. Every list is created with its owner and has no setter, so protobuf-net appends decoded
 * items into it and callers fill it with Add. Each object keeps the fields its contract does not
 * declare in its own extension store.
 */
using System.Collections.Generic;

namespace rules
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "RuleDefinition")]
	public class RuleDefinition : global::ProtoBuf.IExtensible
	{
		private string _rule_id;
		private google.protobuf.Timestamp _expiration_utc_time;
		private rules.OrderEventRule _order_event_rule;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = "rule_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string rule_id
		{
			get { return _rule_id; }
			set { _rule_id = value; }
        }

        /// <summary>
        /// This repeated field has no IsPacked, so each tag string goes out as its own field-2
        /// entry, and an empty list writes nothing.
        /// </summary>
        private List<string> _rule_tag = new List<string>();

        [global::ProtoBuf.ProtoMember(2, Name = "rule_tag", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<string> rule_tag
        {
            get { return _rule_tag; }
        }

        /// <summary>
        /// Null by default and then left off the wire; a rule read without field 3 keeps a null
        /// timestamp.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = "expiration_utc_time", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
        public google.protobuf.Timestamp expiration_utc_time
        {
            get { return _expiration_utc_time; }
            set { _expiration_utc_time = value; }
        }

        /// <summary>
        /// Each Action is written, in list order, as a separate length-delimited sub-message under
        /// field 4.
        /// </summary>
        private List<Action> _action = new List<Action>();

        [global::ProtoBuf.ProtoMember(4, Name = "action", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<Action> action
        {
            get { return _action; }
		}

        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = "order_event_rule", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
        public OrderEventRule order_event_rule
        {
            get { return _order_event_rule; }
            set { _order_event_rule = value; }
        }

		private global::ProtoBuf.IExtension extensionObject;

		#region IExtensible Members
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
		#endregion

	}

    /// <summary>
    /// Its only member uses field number 4, so any incoming fields 1 to 3 land in the extension
    /// store instead of being dropped.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "Action")]
    public class Action : global::ProtoBuf.IExtensible
    {
        private List<shared.Destination> _destination = new global::System.Collections.Generic.List<shared.Destination>();

        [global::ProtoBuf.ProtoMember(4, Name = "destination", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<shared.Destination> destination
        {
            get { return _destination; }
        }

        private global::ProtoBuf.IExtension extensionObject;

        #region IExtensible Members
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
        #endregion
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "OrderEventRule")]
    public class OrderEventRule : global::ProtoBuf.IExtensible
    {
        private List<int> _account_id = new List<int>();
        /// <summary>
        /// ZigZag maps small negatives to small varints: -1 becomes 1, 1 becomes 2 and -2 becomes
        /// 3. A negative id therefore costs one byte instead of the ten that two's complement would
        /// use.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = "account_id", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public List<int> account_id
        {
            get { return _account_id; }
        }

        private List<uint> _order_status = new List<uint>();
        /// <summary>
        /// Held as raw uint rather than an enum type, so any number passes through without name
        /// mapping. With TwosComplement, the value 8 encodes as the single byte 0x08.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = "order_status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public List<uint> order_status
        {
            get { return _order_status; }
        }

        private List<uint> _transaction_status = new List<uint>();
        [global::ProtoBuf.ProtoMember(3, Name = "transaction_status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public List<uint> transaction_status
        {
            get { return _transaction_status; }
        }

        private global::ProtoBuf.IExtension extensionObject;

        #region IExtensible Members
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
        #endregion
    }
}
