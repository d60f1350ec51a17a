/*
 * Holds a list of rule definitions for protobuf-net under field 1 and keeps unknown fields as
 * extension data.
 */
using System.Collections.Generic;

namespace rules
{
	/// <summary>
	/// Answer to RulesListRequest: the rules found, carried in RuleResult.rules_list_result.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "RulesListResult")]
	public class RulesListResult : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Created here and exposed without a setter, so the list is never null and protobuf-net
		/// fills the existing list while reading.
		/// </summary>
		private List<rules.RuleDefinition> _rule_definition = new List<rules.RuleDefinition>();

		[global::ProtoBuf.ProtoMember(1, Name = "rule_definition", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<rules.RuleDefinition> rule_definition
		{
			get { return _rule_definition; }
		}

		/// <summary>
		/// Created on demand by GetExtensionObject to keep fields this class doesn't declare.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;

		#region IExtensible Members
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
		#endregion

	}
}
