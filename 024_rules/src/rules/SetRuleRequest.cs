/*
 * Wraps one rule definition as required field 1 of a protobuf-net message. The nested
 * RuleDefinition is written as a length-delimited sub-message, and unknown incoming fields go to
 * the extension store.
 */
namespace rules
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "SetRuleRequest")]
	public class SetRuleRequest : global::ProtoBuf.IExtensible
	{
		private rules.RuleDefinition _rule_definition;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = "rule_definition", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public rules.RuleDefinition rule_definition
		{
			get { return _rule_definition; }
			set { _rule_definition = value; }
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
