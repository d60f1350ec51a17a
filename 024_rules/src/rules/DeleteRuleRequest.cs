/*
 * Wraps the identifier of one rule to delete in a protobuf-net message, as required field 1. Any
 * undeclared fields read from the wire are kept in the extension store.
 */
namespace rules
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "DeleteRuleRequest")]
	public class DeleteRuleRequest : global::ProtoBuf.IExtensible
	{
		private string _rule_id;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = "rule_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string rule_id
		{
			get { return _rule_id; }
			set { _rule_id = value; }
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
