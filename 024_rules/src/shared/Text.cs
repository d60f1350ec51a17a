/*
 * Carries one piece of text as a protobuf-net message: a required key and text, an optional format
 * string and a list of param strings. The param list is read-only and is filled by Add or by
 * decoding, so it is never replaced.
 */
namespace shared
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "Text")]
	public class Text : global::ProtoBuf.IExtensible
	{
		private string _key;
		private string _text;

		/// <summary>
		/// Starts as "" to match DefaultValue(""), so an empty format is not written, and an absent
		/// one reads back as "" instead of null.
		/// </summary>
		private string _format = "";
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = "key", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string key
		{
			get { return _key; }
			set { _key = value; }
		}

		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = "text", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string text
		{
			get { return _text; }
			set { _text = value; }
		}

		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = "format", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
		public string format
		{
			get { return _format; }
			set { _format = value; }
		}

		private readonly global::System.Collections.Generic.List<string> _param = new global::System.Collections.Generic.List<string>();

		[global::ProtoBuf.ProtoMember(4, Name = "param", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<string> param
		{
			get { return _param; }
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
