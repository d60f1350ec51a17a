/*
 * Declares an empty protobuf-net message with no fields of its own. When nested in RuleResult,
 * only its presence is sent, unless the extension store holds extra fields.
 */
namespace rules
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "DeleteRuleResult")]
	public class DeleteRuleResult : global::ProtoBuf.IExtensible
	{

		private global::ProtoBuf.IExtension extensionObject;

		#region IExtensible Members
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
		#endregion

	}
}
