/*
 * Declares interop types: an order struct with fixed field layout and enums whose uppercase names
 * alias the prefixed members.
 */
using System;
using System.Runtime.InteropServices;
namespace ATPluginInterfaceInterop
{
	[Guid("3DE207E2-1CCF-4108-B663-53E71730E3B1")]
	[StructLayout(LayoutKind.Sequential, Pack = 8)]
	public struct MTPA_SOrder3
	{
		public MTPA_OrdrActn Action;

		public MTPA_OrdrType Type;

		public MTPA_OrdrCtgry Category;

		public int Quantity;

		public double StopPrice;

		public double LimitPrice;

		public int FromEntryID;

		public int ReplacedOrderID;

		public long tag;

		public MTPA_OrdrTimeInForce TIFType;

		public DateTime TIFGTDDate;
	}

	public enum MTPA_TraderProperties
	{
		eMTPA_TP_Account,
        MTPA_ACCOUNT = eMTPA_TP_Account,
    }

	public enum MTPA_UpdatableItems
	{
		/// <summary>
		/// Values are distinct bits, so items can be combined; for example, Positions with Orders
		/// gives 4 | 1 = 5.
		/// </summary>
		eMTPA_UI_Positions = 1,
		eMTPA_UI_Accounts = 2,
		eMTPA_UI_Orders = 4,
        MTPA_POSITIONS = eMTPA_UI_Positions,
        MTPA_ACCOUNTS = eMTPA_UI_Accounts,
        MTPA_ORDERS = eMTPA_UI_Orders,
    }
}
