/*
 * Wraps a status enumeration in a protobuf-net message that has no fields besides the extension
 * store. The nested Status values run from 1 to 22 without gaps.
 */
namespace shared
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "TransactionStatus")]
	public class TransactionStatus : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Some numbers differ from OrderStatus.Status even where the names match. IN_TRANSIT,
		/// REJECTED, EXPIRED and IN_CANCEL share 1, 2, 4 and 5, but IN_MODIFY is 8 here and 6
		/// there, and ACTIVEAT is 16 here and 11 there. Converting between the two enums by integer
		/// value would therefore mislabel states. No member is 0, so default(Status) is unnamed.
		/// </summary>
		[global::ProtoBuf.ProtoContract(Name = "Status")]
		public enum Status
		{
			[global::ProtoBuf.ProtoEnum(Name = "IN_TRANSIT", Value = 1)]
			IN_TRANSIT = 1,
			[global::ProtoBuf.ProtoEnum(Name = "REJECTED", Value = 2)]
			REJECTED = 2,
			[global::ProtoBuf.ProtoEnum(Name = "ACK_PLACE", Value = 3)]
			ACK_PLACE = 3,
			[global::ProtoBuf.ProtoEnum(Name = "EXPIRED", Value = 4)]
			EXPIRED = 4,
			[global::ProtoBuf.ProtoEnum(Name = "IN_CANCEL", Value = 5)]
			IN_CANCEL = 5,
			[global::ProtoBuf.ProtoEnum(Name = "ACK_CANCEL", Value = 6)]
			ACK_CANCEL = 6,
			[global::ProtoBuf.ProtoEnum(Name = "REJECT_CANCEL", Value = 7)]
			REJECT_CANCEL = 7,
			[global::ProtoBuf.ProtoEnum(Name = "IN_MODIFY", Value = 8)]
			IN_MODIFY = 8,
			[global::ProtoBuf.ProtoEnum(Name = "ACK_MODIFY", Value = 9)]
			ACK_MODIFY = 9,
			[global::ProtoBuf.ProtoEnum(Name = "REJECT_MODIFY", Value = 10)]
			REJECT_MODIFY = 10,
			[global::ProtoBuf.ProtoEnum(Name = "FILL", Value = 11)]
			FILL = 11,
			[global::ProtoBuf.ProtoEnum(Name = "SUSPEND", Value = 12)]
			SUSPEND = 12,
			[global::ProtoBuf.ProtoEnum(Name = "FILL_CORRECT", Value = 13)]
			FILL_CORRECT = 13,
			[global::ProtoBuf.ProtoEnum(Name = "FILL_CANCEL", Value = 14)]
			FILL_CANCEL = 14,
			[global::ProtoBuf.ProtoEnum(Name = "FILL_BUST", Value = 15)]
			FILL_BUST = 15,
			[global::ProtoBuf.ProtoEnum(Name = "ACTIVEAT", Value = 16)]
			ACTIVEAT = 16,
			[global::ProtoBuf.ProtoEnum(Name = "DISCONNECT", Value = 17)]
			DISCONNECT = 17,
			[global::ProtoBuf.ProtoEnum(Name = "SYNTHETIC_ACTIVATED", Value = 18)]
			SYNTHETIC_ACTIVATED = 18,
			/// <summary>
			/// UPDATE at 19 sits between the SYNTHETIC_ entries, so those values are not one range:
			/// they are 18, then 20 to 22.
			/// </summary>
			[global::ProtoBuf.ProtoEnum(Name = "UPDATE", Value = 19)]
			UPDATE = 19,
			[global::ProtoBuf.ProtoEnum(Name = "SYNTHETIC_FAILED", Value = 20)]
			SYNTHETIC_FAILED = 20,
			[global::ProtoBuf.ProtoEnum(Name = "SYNTHETIC_OVERFILL", Value = 21)]
			SYNTHETIC_OVERFILL = 21,
			[global::ProtoBuf.ProtoEnum(Name = "SYNTHETIC_HANG", Value = 22)]
			SYNTHETIC_HANG = 22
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
