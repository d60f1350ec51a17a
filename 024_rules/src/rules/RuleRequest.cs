/*
 * Carries one request envelope: a required request_id string and three optional sub-requests in
 * fields 2 to 4, for setting, deleting and listing rules. The class accepts any combination of the
 * three, including none, so code that reads it has to test each property for null to learn which
 * one was sent.
 */
namespace rules
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "RuleRequest")]
	public class RuleRequest : global::ProtoBuf.IExtensible
	{
		private string _request_id;
		private rules.SetRuleRequest _set_rule_request;
		private rules.DeleteRuleRequest _delete_rule_request;
		private rules.RulesListRequest _rules_list_request;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = "request_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string request_id
		{
			get { return _request_id; }
			set { _request_id = value; }
		}
		/// <summary>
		/// DefaultValue(null) on a reference type means a null sub-request is not written. After
		/// reading, a field that was absent leaves the property null.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = "set_rule_request", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
		public rules.SetRuleRequest set_rule_request
		{
			get { return _set_rule_request; }
			set { _set_rule_request = value; }
		}
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = "delete_rule_request", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
		public rules.DeleteRuleRequest delete_rule_request
		{
			get { return _delete_rule_request; }
			set { _delete_rule_request = value; }
		}
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = "rules_list_request", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
		public rules.RulesListRequest rules_list_request
		{
			get { return _rules_list_request; }
			set { _rules_list_request = value; }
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
