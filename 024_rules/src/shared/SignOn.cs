/*
 * Defines the sign-on exchange: a request holding one required access_key string, and a result
 * holding a required numeric code plus optional Text details. The result code is stored as uint,
 * and the nested ResultCode enum names only 0 and 101, the same pair RuleResult uses.
 */
namespace shared
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "SignOnRequest")]
	public class SignOnRequest : global::ProtoBuf.IExtensible
	{
		private string _access_key;

		/// <summary>
		/// Required field 1, written as a length-prefixed UTF-8 string.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = "access_key", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string access_key
		{
			get { return _access_key; }
			set { _access_key = value; }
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
    /// Results of trying to send in a valid access key
    /// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "SignOnResult")]
	public class SignOnResult : global::ProtoBuf.IExtensible
	{
        /// <summary>
        /// Result code from the sign on attempt.
        /// </summary>
		[global::ProtoBuf.ProtoContract(Name = "ResultCode")]
		public enum ResultCode
		{
			/// <summary>
			/// Codes 1 to 100 have no names; casting one of them to ResultCode gives a value that
			/// Enum.IsDefined rejects.
			/// </summary>
			[global::ProtoBuf.ProtoEnum(Name = "SUCCESS", Value = 0)]
			SUCCESS = 0,
			[global::ProtoBuf.ProtoEnum(Name = "FAILURE", Value = 101)]
			FAILURE = 101
		}

        /// <summary>
        /// The code generated as a result of attempting to send a request.
        /// </summary>
		private uint _result_code;
		/// <summary>
		/// Required, so a SUCCESS code of 0 is still written. Compare it against
		/// (uint)ResultCode.SUCCESS, since the property is not of the enum type.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = "result_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint result_code
		{
			get { return _result_code; }
			set { _result_code = value; }
		}

		private Text _details;
        /// <summary>
        /// Details for the result code
        /// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = "details", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
		public Text details
		{
			get { return _details; }
			set { _details = value; }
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
