/*
 * Holds the filter for a rule listing as a list of tag strings in field 1. The list starts empty,
 * has no setter and is filled by Add or by decoding, so an empty filter is sent as a message with
 * no fields.
 */
using System.Collections.Generic;

namespace rules
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "RulesListRequest")]
	public class RulesListRequest : global::ProtoBuf.IExtensible
	{
		private List<string> _rule_tag = new List<string>();

		[global::ProtoBuf.ProtoMember(1, Name = "rule_tag", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<string> rule_tag
		{
			get { return _rule_tag; }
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
