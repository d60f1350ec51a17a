/*
 * Wraps a status enumeration in a protobuf-net message that has no fields of its own. The nested
 * Status values run from 1 to 11 with no gaps.
 */
namespace shared
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "OrderStatus")]
	public class OrderStatus : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// No member equals 0, so default(Status) is an unnamed value that Enum.IsDefined rejects.
		/// Matching names in TransactionStatus.Status can carry other numbers: IN_MODIFY is 6 here
		/// but 8 there.
		/// </summary>
		[global::ProtoBuf.ProtoContract(Name = "Status")]
		public enum Status
		{
			[global::ProtoBuf.ProtoEnum(Name = "IN_TRANSIT", Value = 1)]
			IN_TRANSIT = 1,
			[global::ProtoBuf.ProtoEnum(Name = "REJECTED", Value = 2)]
			REJECTED = 2,
			[global::ProtoBuf.ProtoEnum(Name = "WORKING", Value = 3)]
			WORKING = 3,
			[global::ProtoBuf.ProtoEnum(Name = "EXPIRED", Value = 4)]
			EXPIRED = 4,
			[global::ProtoBuf.ProtoEnum(Name = "IN_CANCEL", Value = 5)]
			IN_CANCEL = 5,
			[global::ProtoBuf.ProtoEnum(Name = "IN_MODIFY", Value = 6)]
			IN_MODIFY = 6,
			[global::ProtoBuf.ProtoEnum(Name = "CANCELLED", Value = 7)]
			CANCELLED = 7,
			[global::ProtoBuf.ProtoEnum(Name = "FILLED", Value = 8)]
			FILLED = 8,
			[global::ProtoBuf.ProtoEnum(Name = "SUSPENDED", Value = 9)]
			SUSPENDED = 9,
			[global::ProtoBuf.ProtoEnum(Name = "DISCONNECTED", Value = 10)]
			DISCONNECTED = 10,
			[global::ProtoBuf.ProtoEnum(Name = "ACTIVEAT", Value = 11)]
			ACTIVEAT = 11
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
