/*
 * Declares a two-field protobuf-net message holding seconds and nanos. It also has a lazily
 * created store for fields the contract does not name, so those fields survive a read followed by
 * a re-write.
 */
namespace google.protobuf
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "Timestamp")]
	public class Timestamp : global::ProtoBuf.IExtensible
	{
		private long _seconds = default(long);
		/// <summary>
		/// With DefaultValue(0) and IsRequired false, protobuf-net leaves a zero off the wire. A
		/// negative value is sign-extended and written as a ten-byte varint.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = "seconds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(long))]
		public long seconds
		{
			get { return _seconds; }
			set { _seconds = value; }
		}

		private int _nanos = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = "nanos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
		public int nanos
		{
			get { return _nanos; }
			set { _nanos = value; }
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
