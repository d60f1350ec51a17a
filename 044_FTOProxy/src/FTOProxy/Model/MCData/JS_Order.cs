/*
 * Holds one order as read from JSON, with its keys bound by JsonProperty. Copy duplicates every
 * property, and Equals and GetHashCode give value equality. Both of these leave out
 * GeneratedTimeLocal, FinalizedTimeLocal and FilledQuantity, so two orders that differ only in
 * those fields compare equal and hash alike.
 */
using System;
using Newtonsoft.Json;
using StrategyOrdersMonitor.Interop;

namespace FTOProxy.Model.MCData
{
	public class JS_Order : IEquatable<JS_Order>
	{
		#region Properties

		/// <summary>
		/// Times and prices are nullable doubles, so a missing or null JSON value stays null
		/// instead of becoming 0.
		/// </summary>
		[JsonProperty("generatedTime")]
		public double? GeneratedTime { get; set; }

		[JsonProperty("generatedTimeLocal")]
		public double? GeneratedTimeLocal { get; set; }

		[JsonProperty("instruction")]
		public string Instruction { get; set; }

		[JsonProperty("name")]
		public string Name { get; set; }

		/// <summary>
		/// Enums are read from JSON by value, so an absent field leaves them at 0. That is
		/// FTOS_Generated for State, FTBS_Unknown for Action and FTEX_Entry for Type.
		/// </summary>
		[JsonProperty("state")]
		public FTO_OrderStatus State { get; set; }

		[JsonProperty("action")]
		public FTO_BuySell Action { get; set; }

		[JsonProperty("type")]
		public FTO_EntryExit Type { get; set; }

		[JsonProperty("category")]
		public FTO_OrderCategory Category { get; set; }

		[JsonProperty("quantity")]
		public int? Quantity { get; set; }

		[JsonProperty("from_entry")]
		public string FromEntry { get; set; }

		[JsonProperty("stopPrice")]
		public double? StopPrice { get; set; }

		[JsonProperty("limitPrice")]
		public double? LimitPrice { get; set; }

		[JsonProperty("iogMode")]
		public FTO_IOGCalculationMode IogMode { get; set; }

		[JsonProperty("finalizedTime")]
		public double? FinalizedTime { get; set; }

		[JsonProperty("finalizedTimeLocal")]
		public double? FinalizedTimeLocal { get; set; }

		[JsonProperty("filled_quantity")]
		public int? FilledQuantity { get; set; }

		[JsonProperty("fillPrice")]
		public double? FillPrice { get; set; }
		#endregion

		public JS_Order Copy()
		{
			return new JS_Order {
				GeneratedTime = this.GeneratedTime,
				GeneratedTimeLocal = this.GeneratedTimeLocal,
				Instruction = this.Instruction,
				Name = this.Name,
				State = this.State,
				Action = this.Action,
				Type = this.Type,
				Category = this.Category,
				Quantity = this.Quantity,
				FromEntry = this.FromEntry,
				StopPrice = this.StopPrice,
				LimitPrice = this.LimitPrice,
				IogMode = this.IogMode,
				FinalizedTime = this.FinalizedTime,
				FinalizedTimeLocal = this.FinalizedTimeLocal,
				FilledQuantity = this.FilledQuantity,
				FillPrice = this.FillPrice
			};
		}

		public bool Equals(JS_Order other)
		{
			// A null argument is unequal; otherwise the comparison is by field values, not by
			// reference.
			if (other == null) {
				return false;
			}
			// Nullable comparisons treat two nulls as equal and null versus a value as unequal.
			// Static string.Equals is ordinal and accepts nulls.
			return GeneratedTime.Equals(other.GeneratedTime)
					&& string.Equals(Instruction, other.Instruction)
					&& string.Equals(Name, other.Name)
					&& State.Equals(other.State)
					&& Action.Equals(other.Action)
					&& Type.Equals(other.Type)
					&& Category.Equals(other.Category)
					&& Quantity.Equals(other.Quantity)
					&& string.Equals(FromEntry, other.FromEntry)
					&& StopPrice.Equals(other.StopPrice)
					&& LimitPrice.Equals(other.LimitPrice)
					&& IogMode.Equals(other.IogMode)
					&& FinalizedTime.Equals(other.FinalizedTime)
					&& FillPrice.Equals(other.FillPrice);
		}

		public override bool Equals(object obj)
		{
			// An argument that is not a JS_Order becomes null through as and so compares unequal.
			return Equals(obj as JS_Order);
		}

		public override int GetHashCode()
		{
			// Each step multiplies the running value by -1521134295 and adds one field's hash,
			// wrapping on overflow unless checked arithmetic is enabled. Null strings and empty
			// nullables contribute 0.
			var hashCode = 352033288;
			hashCode = hashCode * -1521134295 + GeneratedTime.GetHashCode();
			hashCode = hashCode * -1521134295 + (Instruction != null ? Instruction.GetHashCode() : 0);
			hashCode = hashCode * -1521134295 + (Name != null ? Name.GetHashCode() : 0);
			hashCode = hashCode * -1521134295 + State.GetHashCode();
			hashCode = hashCode * -1521134295 + Action.GetHashCode();
			hashCode = hashCode * -1521134295 + Type.GetHashCode();
			hashCode = hashCode * -1521134295 + Category.GetHashCode();
			hashCode = hashCode * -1521134295 + Quantity.GetHashCode();
			hashCode = hashCode * -1521134295 + (FromEntry != null ? FromEntry.GetHashCode() : 0);
			hashCode = hashCode * -1521134295 + StopPrice.GetHashCode();
			hashCode = hashCode * -1521134295 + LimitPrice.GetHashCode();
			hashCode = hashCode * -1521134295 + IogMode.GetHashCode();
			hashCode = hashCode * -1521134295 + FinalizedTime.GetHashCode();
			hashCode = hashCode * -1521134295 + FillPrice.GetHashCode();
			return hashCode;
		}
	}
}
