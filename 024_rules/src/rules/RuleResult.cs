/*
 * Carries the reply envelope for rule requests: a required request_id and numeric result code,
 * optional details text, and three optional nested results for set, delete and list. As in the
 * request, each sub-result sits in its own property, and the reader finds the one that applies by
 * testing each for null.
 */
namespace rules
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "RuleResult")]
	public class RuleResult : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Only 0 and 101 have names here; any other code read into result_code matches no member
		/// of this enum.
		/// </summary>
		[global::ProtoBuf.ProtoContract(Name = "ResultCode")]
		public enum ResultCode
		{
			[global::ProtoBuf.ProtoEnum(Name = "SUCCESS", Value = 0)]
			SUCCESS = 0,
			[global::ProtoBuf.ProtoEnum(Name = "FAILURE", Value = 101)]
			FAILURE = 101
		}

		private string _request_id;
		private uint _result_code;
		private shared.Text _details;
		private rules.SetRuleResult _set_rule_result;
		private rules.DeleteRuleResult _delete_rule_result;
		private rules.RulesListResult _rules_list_result;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = "request_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string request_id
		{
			get { return _request_id; }
			set { _request_id = value; }
		}

		/// <summary>
		/// Stored as uint rather than ResultCode, so comparisons need a cast:
		/// (uint)ResultCode.FAILURE is 101. Because the field is required, protobuf-net writes it
		/// even when it is 0 (SUCCESS), which takes two bytes: tag 0x10, then value 0x00.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = "result_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint result_code
		{
			get { return _result_code; }
			set { _result_code = value; }
		}
		
        /// <summary>
        /// Optional Text message; it stays null when the reply carries no details.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = "details", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
		public shared.Text details
		{
			get { return _details; }
			set { _details = value; }
		}

        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = "set_rule_result", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
		public rules.SetRuleResult set_rule_result
		{
			get { return _set_rule_result; }
			set { _set_rule_result = value; }
		}
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = "delete_rule_result", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
		public rules.DeleteRuleResult delete_rule_result
		{
			get { return _delete_rule_result; }
			set { _delete_rule_result = value; }
		}
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = "rules_list_result", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
		public rules.RulesListResult rules_list_result
		{
			get { return _rules_list_result; }
			set { _rules_list_result = value; }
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
