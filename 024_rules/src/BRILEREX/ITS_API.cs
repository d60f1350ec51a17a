/*
 * Declares the COM-visible contract between a trading API and its host. ITS_APIInterface holds the
 * calls a client makes: initialize, connect, subscribe, request history, and place or cancel
 * orders. ITS_APIEvents holds the callbacks that report connection status, prices, ticks, bars,
 * depth of market, order state and positions back to the implementer. The structs and enums are
 * the payloads both sides pass. Most structs use sequential layout with Pack = 1 and mark their
 * strings as BSTR, so field order and field types fix the binary shape seen across the boundary.
 * Several payloads hold one array per field rather than one struct per item.
 */
using System;
using System.Runtime.InteropServices;

namespace BRILEREX
{
	/*
	* Interface Definitions
	*/

	[ComVisible(true), Guid("68917c11-2e3b-43ed-9eab-81784e13b257"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface ITS_APIEvents: IDisposable
	{
		/// <summary>
		/// Because the interface is dual, these members are reached through IDispatch and through
		/// the vtable. Their declaration order fixes the vtable slots, so reordering or inserting
		/// members changes what an existing client calls.
		/// </summary>
		void OnConnected();
		void OnConnectFailed(string strReason);
		void OnDisconnected(bool Unexpected);
		void OnAccountList(string[] Accounts, string[] AccountNames);
		/// <summary>
		/// Prices arrive in the array-per-field form OECRTDataArr, not as single OECRTData values.
		/// </summary>
		void OnPriceChanged(OECRTDataArr RTData);
		void OnTicksReceived(TORLAFENDataInfo DataInfo, TORLAFENTickData TickData);
		void OnBarsReceived(TORLAFENDataInfo DataInfo, TORLAFENBarData BarData);
		void OnError(string strMessage);
		void OnContractData(TORLAFENContractData ContractData);
		void OnOrderState(TORLAFENOrderStateEvent OrderStateEvent);
		void OnOrderFilled(TORLAFENOrderFilledEvent OrderFilledEvent);	
		void OnOrderConfirmed(TORLAFENOrderConfirmedEvent OrderConfirmedEvent);
		void OnAvgPositionChanged(TORLAFENAvgPositionChangedEvent AvgPositionChangedEvent);
		void OnDOMChanged(int ContrID, OECDOMRowArr DOMData); 
		void OnContractStatus(string Contr, string FullName, bool bReady);
		/// <summary>
		/// TransID has the same Int64 type as the first parameter of RequestSymbolList, where the
		/// caller supplies it.
		/// </summary>
		void OnSymbolList(Int64 TransID, TORLAFENContractData[] ContrData);
		void OnOrderHistoryState(Int64 TransID, TORLAFENOrderStateEvent[] OrderStateEvent);
		
	}

	[Guid("9ed96bee-64b1-4eb7-9831-adc84727bf50")]
	public interface ITS_APIInterface
	{
		/// <summary>
		/// Every member of this interface returns an int, and no enum in these declarations names
		/// those values. The Guid attribute fixes the interface's COM identity, so changing it
		/// breaks clients built against the old id.
		/// </summary>
		int Initialize(TORLAFENConnectParams ConnectParams);
		int UnInitialize();
		int RequestAccountList();
		int Connect();
		int Disconnect();
		int IsContractReady(string strContract);
		int Subscribe(TORLAFENDataInfo SubscrInfo);
		int Unsubscribe(TORLAFENDataInfo SubscrInfo);
		int RequestHistory(TORLAFENHistoryRequestParams HistoryRequestParams);
		int RequestSymbolList(Int64 TransID, string strSymbol, string strExchange, TORLAFENContractType ContrType);
		int RequestContractList(TORLAFENContractData ContractData);
		int PlaceOrder(string strContract, TORLAFENOrderParams OrderParams);
		/// <summary>
		/// Takes several orders in one call; TORLAFENOrderCollParams.m_CollType selects between a
		/// plain batch and an OCO batch.
		/// </summary>
		int PlaceOrderColl(string strContract, TORLAFENOrderCollParams OrderCollParams);
		int CancelOrder(System.Int64 IntOrderID);
		int RequestPositionInfo(string strContract);
		int SendCurrentPrices();
		int StartReplay(TORLAFENReplayType ReplayType);
		int SetReconnectPeriod(int ReconnectPeriod);
		int IsRemoteHostingEnabled();
		int IsConnectionClosed();
		/// <summary>
		/// The second argument is passed by ref, so the callee can write into the caller's
		/// variable. The same holds for GetCurPrices.
		/// </summary>
		int GetConfigValue(string Name, ref string Value);
		int GetCurPrices(string strContract, ref OECRTDataArr RTData);
		int RequestOrderListHistory(TORLAFENHistoryRequestParams HistoryRequestParams);
		int SetCalcStatusLine(bool CalcStatusLine);
		/// <summary>
		/// These settings share their meaning and names with the m_bNativeStopPrice,
		/// m_bConvertSTLToLMT and m_bCalcStatusLine fields of TORLAFENConnectParams, which
		/// Initialize receives.
		/// </summary>
		int SetConvertOptions(bool bNativeStopPrice, bool bConvertSTLToLMT);
	}

	/*
	* API structures, enums, constants
	*/ 

	public struct OECRTData
	{
		/// <summary>
		/// This is the single-contract form of OECRTDataArr, with the same field names in the same
		/// order. It carries no interop attributes, and its m_SubscrType is typed as the enum.
		/// </summary>
		public Int32 m_ContractID;
		public double m_Last;
		public Int32 m_LastVol;
		public double m_Ask;
		public int m_AskVol;
		public double m_Bid;
		public int m_BidVol;
		public double m_Open;
		public double m_High;
		public double m_Low;
		public double m_Prev;
		public int m_TotalVol;
		public System.DateTime m_LastTime;
		public int m_OpenInt;
		public System.DateTime m_LastTimeLocal;
		public double m_Change;
		public double m_ChangePercent;
		public bool m_RTTick;
		public int m_Interval;
		public TORLAFENSubscrType m_SubscrType;
		public int m_UpVol;
		public int m_DownVol;
		public int m_UpTicks;
		public int m_DownTicks;
	}

	/// <summary>
	/// With Pack = 1 there is no padding between fields, so adding, removing or reordering a field
	/// changes the offsets the other side reads. This applies to every struct in this file declared
	/// this way.
	/// </summary>
	[Guid("2549ce1a-4657-41ce-9351-976285211259"), ComVisible(true), StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
	public struct OECRTDataArr
	{
		public Int32[] m_ContractID;
		public double[] m_Last;
		public Int32[] m_LastVol;
		public double[] m_Ask;
		public Int32[] m_AskVol;
		public double[] m_Bid;
		public Int32[] m_BidVol;
		public double[] m_Open;
		public double[] m_High;
		public double[] m_Low;
		public double[] m_Prev;
		public Int32[] m_TotalVol;
		public System.DateTime[] m_LastTime;
		public Int32[] m_OpenInt;
		public System.DateTime[] m_LastTimeLocal;
		public double[] m_Change;
		public double[] m_ChangePercent;
		public bool[] m_RTTick;
		public Int32[] m_Interval;
		/// <summary>
		/// Int32 rather than TORLAFENSubscrType. Values 0 to 3 correspond to the enum members.
		/// </summary>
		public Int32[] m_SubscrType;
		public Int32[] m_UpVol;
		public Int32[] m_DownVol;
		public Int32[] m_UpTicks;
		public Int32[] m_DownTicks;
	}

	/// <summary>
	/// Initialize receives this struct by value. The bool fields carry no MarshalAs, so interop
	/// marshalling uses the default 4-byte Win32 BOOL for each of them.
	/// </summary>
	[Guid("9e82f58a-09c3-4ec6-b732-e983a4afaedf"), ComVisible(true), StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
	public struct TORLAFENConnectParams
	{
		[MarshalAs(UnmanagedType.BStr)]
		public string m_Server;
		public int m_numPort;
		[MarshalAs(UnmanagedType.BStr)]
		public string m_Login;
		[MarshalAs(UnmanagedType.BStr)]
		public string m_Password;
		public bool m_bAllowRemoting;
		/// <summary>
		/// These three flags and m_bCalcStatusLine match the parameters of SetConvertOptions and
		/// SetCalcStatusLine.
		/// </summary>
		public bool m_bNativeStopPrice;
		public bool m_bConvertSTLToLMT;
		public bool m_bCalcStatusLine;
	}

	/// <summary>
	/// Parallel arrays, one tick per index across all of them.
	/// </summary>
	[Guid("f373dd02-8de8-479f-b37a-b934e83c8e6c"), ComVisible(true), StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
	public struct TORLAFENTickData
	{
		public DateTime[] m_Time;
		public double[] m_Price;
		public int[] m_Size;
		/// <summary>
		/// This is a plain int rather than an enum, so no value range is enforced on it.
		/// </summary>
		public int[] m_Type;
		public double[] m_AskPrice;
		public double[] m_BidPrice;
	}

	/// <summary>
	/// Volume fields are double while the tick counts are Int32, so conversions between them need
	/// an explicit cast.
	/// </summary>
	[Guid("2c0f1e03-0f5c-473f-a3cd-4a671d8cae6f"), ComVisible(true), StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
	public struct TORLAFENBarData
	{
		public DateTime[] m_Time;
		public double[] m_Open;
		public double[] m_High;
		public double[] m_Low;
		public double[] m_Close;
		public double[] m_Volume;
		public double[] m_UpVolume;
		public double[] m_DownVolume;
		public Int32[] m_Ticks;
		public Int32[] m_UpTicks;
		public Int32[] m_DownTicks;
	};

	/// <summary>
	/// The explicit values 0 to 5 are what cross COM. Keep them fixed when adding members, and give
	/// any new member a new number.
	/// </summary>
	[Guid("7e161566-f46d-4641-b58b-f1194d0d8501"), ComVisible(true)]
	public enum TORLAFENContractType
	{
		BaseContract = 0,
		FutureContract = 1,
		OptionContract = 2,
		ForexContract = 3,
		EquityContract = 4,
		IndexContract = 5,
	}

	/// <summary>
	/// This struct serves as a result, in OnContractData and as the elements of OnSymbolList, and
	/// as a query argument to RequestContractList.
	/// </summary>
	[Guid("9ecb3edb-f95e-47da-976f-ce7115abfebb"), ComVisible(true), StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
	public struct TORLAFENContractData
	{
		public TORLAFENContractType m_Type;
		[MarshalAs(UnmanagedType.BStr)]
		public string m_Symbol;
		[MarshalAs(UnmanagedType.BStr)]
		public string m_BaseSymbol;
		[MarshalAs(UnmanagedType.BStr)]
		public string m_Description;
		public System.DateTime m_ExpDate;
		[MarshalAs(UnmanagedType.BStr)]
		public string m_Exchange;
		public Int32 m_PriceScale;
		public double m_TickSize;
		public double m_ContrSize;
		/// <summary>
		/// The strike is a 4-byte float, unlike the double prices elsewhere, so it can lose
		/// precision on conversion.
		/// </summary>
		public float m_Strike;
		public bool m_bPut;
		public Int32 m_ID;
	};

	[Guid("317280dc-c1d3-41ed-a42d-b3e880c01d28"), ComVisible(true)]
	public enum TORLAFENOrderType
	{
		MarketOrder = 0,
		LimitOrder = 1,
		StopOrder = 2,
		StopLimitOrder = 3,
	};

	[Guid("67f011b7-85cd-49a8-8786-a43a8080a868"), ComVisible(true)]
	public enum TORLAFENOrderTIF
	{
		OrderDAY = 0,
		OrderGTC = 1,
		OrderIOC = 2,
		OrderFOK = 3,
		OrderAON = 4,
		OrderGTD = 5,
	};

	/// <summary>
	/// The values run in groups of three (tick, minute, day) for trade, ask and bid data, then
	/// OrderHistory at 9. For example, BidMinuteHistory is 6 + 1 = 7.
	/// </summary>
	[Guid("b2ffdca8-9f40-4588-a4e7-fc5ded25b9a6"), ComVisible(true)]
	public enum TORLAFENHistoryType
	{
		TickHistory=0,
		MinuteHistory=1,
		DayHistory=2,
		AskTickHistory=3,
		AskMinuteHistory=4,
		AskDayHistory=5,
		BidTickHistory=6,
		BidMinuteHistory=7,
		BidDayHistory=8,
		OrderHistory=9,
	}

	[Guid("b1bdacc8-287a-48d4-915b-8d08856059a9"), ComVisible(true)]
	public enum TORLAFENSubscrType
	{
		SubscrType_Status=0,
		SubscrType_Tick=1,
		SubscrType_Minute=2,
		SubscrType_DOM=3,
	}
	/// <summary>
	/// Subscribe, Unsubscribe and the tick and bar callbacks use this struct. Its m_Type draws on
	/// TORLAFENHistoryType while m_SubscrType draws on TORLAFENSubscrType, two separate value sets.
	/// </summary>
	[Guid("5cd87a23-e93c-4853-9ad8-cb2a883b00bf"), ComVisible(true), StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
	public struct TORLAFENDataInfo
	{
		public TORLAFENHistoryType m_Type;
		[MarshalAs(UnmanagedType.BStr)]
		public string m_Contract;
		public DateTime m_StartRange;
		public DateTime m_EndRange;
		public bool m_bUpdatable;
		[MarshalAs(UnmanagedType.I4)]
		public System.Int32 m_ID;
		[MarshalAs(UnmanagedType.I4)]
		public System.Int32 m_Interv;
		public TORLAFENSubscrType m_SubscrType;
		[MarshalAs(UnmanagedType.I4)]
		public System.Int32 m_Field;
	}

	/// <summary>
	/// RequestHistory and RequestOrderListHistory share this struct. Its m_ID is Int32, unlike the
	/// Int64 TransID used by RequestSymbolList and OnSymbolList.
	/// </summary>
	[Guid("481abe42-d3cb-448b-b93c-9bd7ba236b91"), ComVisible(true), StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
	public struct TORLAFENHistoryRequestParams
	{
		public System.Int32         m_ID;				 
		public TORLAFENHistoryType		m_Type;
		[MarshalAs(UnmanagedType.BStr)]
		public string				m_Contract;
		public System.DateTime		m_StartTime;
		public System.DateTime		m_FinishTime;
		public bool					m_ContFut;
	};

	/// <summary>
	/// This struct is embedded by value as TORLAFENOrderParams.m_AddParams, so its field layout is
	/// part of that struct's layout.
	/// </summary>
	[Guid("d1093e20-95e1-43c4-83ac-345101ec4c60"), ComVisible(true), StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
	public struct TORLAFENOrderAddParams
	{
		/// <summary>
		/// Typed as TORLAFENOrderTIF despite the name, so it holds one value, not a combination.
		/// </summary>
		public TORLAFENOrderTIF m_Flags;
		[MarshalAs(UnmanagedType.BStr)]
		public string m_Account;
		public System.DateTime m_Expiry;
		public UInt32 m_AlgoID;
		[MarshalAs(UnmanagedType.BStr)]
		public string m_MIFIDAlgoID;
		public UInt32 m_MIFIDAlgoType;
	};

	/// <summary>
	/// The explicit values 0 to 8 are what TORLAFENOrderStateEvent carries in both its current and
	/// previous state fields.
	/// </summary>
	[Guid("cf21e50c-0d09-4665-a1a5-1daf62857d60"), ComVisible(true)]
	public enum TORLAFENOrderState
	{
		OrderNone		= 0,
		OrderSent		= 1,
		OrderAccepted	= 2,
		OrderHeld		= 3,
		OrderWorking	= 4,
		OrderCompleted	= 5,
		OrderCancelled	= 6,
		OrderRejected	= 7,
		OrderUnknown	= 8,
	}

	/// <summary>
	/// This common header is embedded by value as m_BaseData in the state, fill and confirmation
	/// events. A change here shifts the layout of all three.
	/// </summary>
	[Guid("c8958351-e5ae-4828-b8ab-d468dac867c3"), ComVisible(true), StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
	public struct TORLAFENOrderBaseData
	{
		/// <summary>
		/// The three ids are marshalled as 8-byte integers, matching the Int64 order id that
		/// CancelOrder takes.
		/// </summary>
		[MarshalAs(UnmanagedType.I8)]
		public Int64 m_IntOrderID;					 
		[MarshalAs(UnmanagedType.I8)]
		public Int64 m_BrokerOrderID;	
		[MarshalAs(UnmanagedType.I8)]
		public Int64 m_OCOID;
		[MarshalAs(UnmanagedType.BStr)]
		public string m_Contract;
		[MarshalAs(UnmanagedType.BStr)]
		public string m_Account;
		[MarshalAs(UnmanagedType.I4)]
		public System.Int32 m_FilledQuantity;
		[MarshalAs(UnmanagedType.I4)]
		public System.Int32 m_TotalQuantity;
		public double m_AvgPrice;
		public bool m_IsEntry;
		public bool	m_IsBuy; 
		public TORLAFENOrderType m_Type;
		/// <summary>
		/// Named m_Price and m_Price2 here, but m_Price1 and m_Price2 in TORLAFENOrderParams. Map by
		/// position when copying between them.
		/// </summary>
		public double m_Price;
		public double m_Price2;
		public TORLAFENOrderTIF m_Flags;
		public System.DateTime m_Expiry;
		public bool m_IsManual;
	};

	/// <summary>
	/// PlaceOrder receives this struct by value, and TORLAFENOrderCollParams.m_Params holds it as
	/// array elements.
	/// </summary>
	[Guid("d7690fe6-5398-4cec-bf52-30f02f259908"), ComVisible(true), StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
	public struct TORLAFENOrderParams
	{
		[MarshalAs(UnmanagedType.I8)]
		public Int64 m_IntOrderID;					 
		public TORLAFENOrderType m_Type;					 
		public bool m_bBuy;			
		public double m_Price1;			   
		public double m_Price2;			   
		[MarshalAs(UnmanagedType.I4)]
		public System.Int32 m_Quantity;		   
		public TORLAFENOrderAddParams m_AddParams;		 
		public bool m_bEntry;        
		public bool m_bModify;
		public bool m_bManualTrading;      
	};

	[Guid("b83ebd6e-4fcc-4d7d-bd51-98d2d7fc8bf7"), ComVisible(true)]
	public enum TORLAFENOrderCollType
	{
		OrderBatch = 0,
		OCOBatch = 1,
	};

	[Guid("21cbac6e-001c-46cd-babd-10bb00fc721b"), ComVisible(true), StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
	public struct TORLAFENOrderCollParams
	{
		public TORLAFENOrderCollType m_CollType;
		/// <summary>
		/// This array of nested structs has no MarshalAs, so it relies on default array marshalling
		/// for its elements.
		/// </summary>
		public TORLAFENOrderParams[] m_Params;
	};

	[Guid("4abfeab3-3c08-401c-9b60-9033ec06d5a8"), ComVisible(true), StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
	public struct TORLAFENOrderConfirmedEvent
	{
		/// <summary>
		/// This field pairs the order's current base data with a second Int64 id in m_OldOrderID.
		/// </summary>
		public TORLAFENOrderBaseData m_BaseData;
		[MarshalAs(UnmanagedType.I8)]
		public Int64 m_OldOrderID;
	};

	[Guid("fc326844-b758-44a3-8ea2-5d2015ec3980"), ComVisible(true), StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
	public struct TORLAFENOrderFill
	{
		public bool m_Active;
		[MarshalAs(UnmanagedType.BStr)]
		public string m_Comments;
		public double m_Commission;
		public double m_Price;
		public System.Int32 m_Quantity;
		public System.DateTime m_Timestamp;
	};

	[Guid("c2b4d121-a44c-4e0f-90a8-5fa5d1c177e6"), ComVisible(true), StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
	public struct TORLAFENOrderFilledEvent
	{				
		public TORLAFENOrderBaseData m_BaseData;
		/// <summary>
		/// The event combines the order header with one fill record that holds the fill's price,
		/// quantity, commission and timestamp.
		/// </summary>
		public TORLAFENOrderFill m_OrderFill;
	};
	

	[Guid("e6b9f332-3402-4dcc-99e9-5d34b74f3c19"), ComVisible(true), StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
	public struct TORLAFENOrderStateEvent
	{	
		/// <summary>
		/// Both the new and the previous state are carried, so a handler sees the transition. For
		/// example, m_OldOrderState = OrderSent (1) with m_OrderState = OrderAccepted (2).
		/// </summary>
		public TORLAFENOrderBaseData m_BaseData;
		public TORLAFENOrderState m_OrderState;
		public TORLAFENOrderState m_OldOrderState;
		[MarshalAs(UnmanagedType.BStr)]
		public string m_Text;
	};

	/// <summary>
	/// The struct mixes per-contract position values (m_Size, m_OpenPL) with account-wide totals.
	/// It holds two separate currency strings, m_Currency and m_AccountCurrency.
	/// </summary>
	[Guid("5f38a684-c5c0-4ded-8d0e-86317d9d4062"), ComVisible(true), StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
	public struct TORLAFENAvgPositionChangedEvent
	{
		[MarshalAs(UnmanagedType.BStr)]
		public string m_Contract;
		[MarshalAs(UnmanagedType.BStr)]
		public string m_Account;
		[MarshalAs(UnmanagedType.I4)]
		public System.Int32 m_Size;
		public double m_OpenPL;
		public double m_AvgOpenFillPrice;
		public double m_AccountNetLiq;
		public double m_AccountCash;
		public double m_AccountOpenPL;
		public double m_PurchasingPower;
		public double m_TotalMargin;
		[MarshalAs(UnmanagedType.BStr)]
		public string m_Currency;
		public double m_RealizedPL;
	  	[MarshalAs(UnmanagedType.I4)]
	  	public System.Int32 m_Flags;
		[MarshalAs(UnmanagedType.BStr)]
		public string m_AccountCurrency;
	};

	[Guid("a5554beb-f70f-4e98-a591-c5a8e030d60c"), ComVisible(true), StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
	public struct OECDOMRowArr
	{
		public Int32[] Id;
		/// <summary>
		/// Market maker names cross as a SAFEARRAY of BSTR.
		/// </summary>
		[MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)]
		public string[] MarketMaker;
		public double[] Ask;
		public float[] AskSize;
		public double[] BestAsk;
		public System.DateTime[] AskTime;
		public double[] Bid;
		public float[] BidSize;
		public double[] BestBid;
		public System.DateTime[] BidTime;
		public double[] Last;
		public float[] LastSize;
		/// <summary>
		/// The enum elements cross as a SAFEARRAY of 4-byte integers (VT_I4), so any E_DOMOperation
		/// value must fit in Int32.
		/// </summary>
		[MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)]
		public E_DOMOperation[] Operation;
		public Int32[] Flags;
		public Int16[] bDepthL2;
	};

	/// <summary>
	/// The values start at 1, so default(E_DOMOperation), which is 0, is not a named member.
	/// </summary>
	public enum E_DOMOperation
	{
		DOMInsert = 1,
		DOMUpdate = 2,
		DOMDelete = 3,
	};

	/// <summary>
	/// Each value is a distinct power of two, so the values combine with bitwise OR. For example,
	/// DOMAsk | DOMAskSize | DOMBid = 0x1 | 0x2 | 0x8 = 0xB, and a flag is tested with (mask &amp;
	/// flag) != 0.
	/// </summary>
	public enum E_DOMFlag
	{
		DOMAsk = 0x1,
		DOMAskSize = 0x2,
		DOMAskTime = 0x4,
		DOMBid = 0x8,
		DOMBidSize = 0x10,
		DOMBidTime = 0x20,
	    DOMRowID = 0x40,
		DOMBestAsk = 0x80,
		DOMBestBid = 0x100,
		DOMLast = 0x200,
		DOMLastSize = 0x400,
	};

	/// <summary>
	/// The values start at 1, so 0 names no member.
	/// </summary>
	public enum E_PositionChanged_Type
	{
		PosChangedAccount = 1,
		ClearingPosClosedPnL = 2,
	};
	/// <summary>
	/// This is a plain three-value struct with no Guid or layout attributes, unlike the interop
	/// structs above.
	/// </summary>
	public struct ModifiableInfo
	{
		public double limitPrice;
		public int quantity;
		public double stopPrice;
	}

	/// <summary>
	/// StartReplay takes this enum. Its values start at 1, so default(TORLAFENReplayType), which is
	/// 0, is not a named member.
	/// </summary>
	[Guid("c45b37c3-9fe4-485d-a5f0-1578cf6a55ee"), ComVisible(true)]
	public enum TORLAFENReplayType
	{
		ReplayType_PnL           = 1,
		ReplayType_Orders        = 2,
		ReplayType_All           = 3,
		ReplayType_ClosedOrders  = 4,
	}
}
