/*
 * COM interop declarations through which managed code talks to a data-feed supplier. ItsSupplier
 * exposes descriptive properties, capability queries, resolution and field lookups, and
 * Advise/Unadvise pairs for transactions, status lines and connection status. The listener
 * interfaces are sinks handed to the supplier as IUnknown objects; their callbacks carry an int Id
 * together with status codes or VARIANT payloads. Each interface is bound to its COM counterpart
 * by its Guid and interface type, so those identifiers, the member order, the parameter order and
 * the marshalling must match the COM side exactly.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace QuandlDataFeedProxy.interop {
	/// <summary>
	/// IUnknown-based, so calls go through the vtable in declaration order and the DispId is not
	/// used to dispatch them; reordering members would call the wrong slot.
	/// </summary>
	[ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("CF3047A8-6FE8-47BC-83F3-2BBBEB0E0435")]
	public interface ItsStatusLineListener {

		/// <summary>
		/// UnmanagedType.Struct on an object parameter marshals it as a VARIANT.
		/// </summary>
		[DispId(2)]
		void StatusLine([In] int Id, [In, MarshalAs(UnmanagedType.Struct)] object Data);
	}

	/// <summary>
	/// Dual interface, so a caller can bind either by vtable order or by DispId through IDispatch;
	/// both the member order and the DispIds must stay as declared.
	/// </summary>
	[ComImport, InterfaceType(ComInterfaceType.InterfaceIsDual), Guid("6FA0520B-FFCB-4D2D-9AB8-506B73A9FF71")]
	public interface ItsSupplier {
		string Name { [DispId(1)][return: MarshalAs(UnmanagedType.BStr)]get; }

		string ShortName { [DispId(2)][return: MarshalAs(UnmanagedType.BStr)]get; }

		string Description { [DispId(3)][return: MarshalAs(UnmanagedType.BStr)]get; }

		string Version { [DispId(4)][return: MarshalAs(UnmanagedType.BStr)]get; }

		string Vendor { [DispId(5)][return: MarshalAs(UnmanagedType.BStr)]get; }

		[DispId(6)]
		void ShowProperties([In] int Datafeed);

		int ConnectionsNumber { [DispId(7)]get; }

		/// <summary>
		/// IndexerName exposes this indexer to COM under the name ConnectionName instead of the
		/// default Item.
		/// </summary>
		[IndexerName("ConnectionName")]
		string this[[In] int Index] {
			[DispId(8)][return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(9)]
		void AdviseConnectionsStatus([In] int Datafeed, [In, MarshalAs(UnmanagedType.IUnknown)] object pSink);

		[DispId(10)]
		void UnadviseConnectionsStatus([In] int Datafeed, [In, MarshalAs(UnmanagedType.IUnknown)] object pSink);

		/// <summary>
		/// The answer comes back through the out parameter pVal rather than as a return value.
		/// </summary>
		[DispId(11)]
		void IsProvide([In] int Mode, [In] int Symbol, [In] int Category, [In] int ResolutionSize, [In] int Resolution, [In] int Field, out int pVal);

		[DispId(12)]
		void Advise([In, MarshalAs(UnmanagedType.IUnknown)] object pSink);

		[DispId(13)]
		void Unadvise();

		/// <summary>
		/// Dates and times travel as ints, while names, sessions and time-zone data travel as BSTR
		/// strings; UnadviseTransaction takes the same Id to end this subscription.
		/// </summary>
		[DispId(14)]
		void AdviseTransaction([In] int Id, [In] int Datafeed, [In] int Symbol, [In, MarshalAs(UnmanagedType.BStr)] string SymbolName, [In, MarshalAs(UnmanagedType.BStr)] string Description, [In] int Category, [In] int ResolutionSize, [In] int Resolution, [In] int Field, [In] int Exchange, [In, MarshalAs(UnmanagedType.BStr)] string ExchangeName, [In] int StartDate, [In] int StartTime, [In] int FinishDate, [In] int FinishTime, [In, MarshalAs(UnmanagedType.BStr)] string Sessions, [In, MarshalAs(UnmanagedType.BStr)] string SessionsTimeZoneInformation, [In, MarshalAs(UnmanagedType.BStr)] string ExchangeTimeZoneInformation);

		[DispId(15)]
		void UnadviseTransaction([In] int Id);

		/// <summary>
		/// Answer is returned as a VARIANT, which the marshaller turns into a managed object whose
		/// runtime type depends on what the supplier stores in it.
		/// </summary>
		[DispId(16)]
		void GetResolutions([In] int Mode, [In] int Datafeed, [In] int Symbol, [In, MarshalAs(UnmanagedType.BStr)] string SymbolName, [In, MarshalAs(UnmanagedType.BStr)] string Description, [In] int Category, [In] int Exchange, [In, MarshalAs(UnmanagedType.BStr)] string ExchangeName, [MarshalAs(UnmanagedType.Struct)] out object Answer);

		[DispId(17)]
		void GetResolutionSizes([In] int Mode, [In] int Datafeed, [In] int Symbol, [In, MarshalAs(UnmanagedType.BStr)] string SymbolName, [In, MarshalAs(UnmanagedType.BStr)] string Description, [In] int Category, [In] int Resolution, [In] int Exchange, [In, MarshalAs(UnmanagedType.BStr)] string ExchangeName, [MarshalAs(UnmanagedType.Struct)] out object Answer);

		[DispId(18)]
		void GetFields([In] int Mode, [In] int Datafeed, [In] int Symbol, [In, MarshalAs(UnmanagedType.BStr)] string SymbolName, [In, MarshalAs(UnmanagedType.BStr)] string Description, [In] int Category, [In] int ResolutionSize, [In] int Resolution, [In] int Exchange, [In, MarshalAs(UnmanagedType.BStr)] string ExchangeName, [MarshalAs(UnmanagedType.Struct)] out object Answer);

		int ProvideStatusLine { [DispId(19)]get; }

		/// <summary>
		/// Like AdviseTransaction, this subscription is keyed by Id, and UnadviseStatusLine takes
		/// that Id to end it.
		/// </summary>
		[DispId(20)]
		void AdviseStatusLine([In] int Id, [In] int Datafeed, [In] int Symbol, [In, MarshalAs(UnmanagedType.BStr)] string SymbolName, [In, MarshalAs(UnmanagedType.BStr)] string Description, [In] int Category, [In] int ResolutionSize, [In] int Resolution, [In] int Field, [In] int Exchange, [In, MarshalAs(UnmanagedType.BStr)] string ExchangeName, [In, MarshalAs(UnmanagedType.BStr)] string Sessions, [In, MarshalAs(UnmanagedType.BStr)] string SessionsTimeZoneInformation);

		[DispId(21)]
		void UnadviseStatusLine([In] int Id);

		[DispId(22)]
		void IsProvideAddingSymbols(out int pVal);

		/// <summary>
		/// Portfolio is passed as an IDispatch pointer, so the supplier reaches it only through
		/// late binding.
		/// </summary>
		[DispId(23)]
		void DoAddingSymbols([In] int Datafeed, [In, MarshalAs(UnmanagedType.IDispatch)] object Portfolio);

		/// <summary>
		/// Unlike the other methods, which are all void, this one and CanReadFromStorage return
		/// their int directly.
		/// </summary>
		[DispId(24)]
		int CanSaveToStorage();

		[DispId(25)]
		int CanReadFromStorage();

		int IsAscDataFeed { [DispId(26)]get; }

	}

	/// <summary>
	/// FHidden keeps this listener out of type-library browsers; it is otherwise an ordinary
	/// IUnknown-based sink.
	/// </summary>
	[ComImport, TypeLibType(TypeLibTypeFlags.FHidden), Guid("AF7FD7F0-457C-44FC-B0E9-04F7A9CE3D95"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface ItsSupplierListener {

		[DispId(4)]
		void Status([In] int Id, [In] int Mode, [In] int Date, [In] int Time, [In] int Status);
	}


	/// <summary>
	/// The kind of event arrives as a tagSupplierEvent value, and its payload arrives as a VARIANT
	/// in Data.
	/// </summary>
	[ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("E8976B29-0430-4D17-9AC3-BB2A0BC879A3")]
	public interface ItsSupplierListener2 {

		[DispId(1)]
		void OnEvent([In] int Id, [In] tagSupplierEvent _Event, [In, MarshalAs(UnmanagedType.Struct)] object Data);
	}

	/// <summary>
	/// Without an InterfaceType attribute, the ComImport default of a dual interface applies, which
	/// agrees with the FDual flag.
	/// </summary>
	[TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual), Guid("8BFAF4CD-B85E-4C51-9599-3FD36EE27102"), ComImport]
	public interface ItsSymbolListSupplierListener {

		[DispId(2)]
		void StatusChanged([In] int Id, [In] int Code, [In, MarshalAs(UnmanagedType.Struct)] object Data);


	}


	[ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("6FFD2D84-AA67-419F-AC1F-8A966AC67650"), TypeLibType(TypeLibTypeFlags.FHidden)]
	public interface ItsSymbolListSupplierListenerEx {
		[DispId(3)]
		void DataChangedEx([In] int Id, [In] tagSymListDataStructVersion Ver, [In, MarshalAs(UnmanagedType.Struct)] object Data);
	}

	/// <summary>
	/// Numbering starts at 1 and the rest follow one by one, so TS_SUPPLIER_EVENT_STATUS_LINE is 7
	/// and TS_SUPPLIER_EVENT_PACKET is 8; these values must match the COM side.
	/// </summary>
	[TypeLibType(TypeLibTypeFlags.FNonExtensible), Guid("f77def7e-9f50-4c2e-9f39-851784b04fd8")]
	public enum tagSupplierEvent {
		TS_SUPPLIER_EVENT_COMPLETE = 1,
		TS_SUPPLIER_EVENT_UPDATE,
		TS_SUPPLIER_EVENT_DATA_CHANGED_V1,
		TS_SUPPLIER_EVENT_DATA_CHANGED_V2,
		TS_SUPPLIER_EVENT_DATA_CHANGED_V3,
		TS_SUPPLIER_EVENT_DATA_CHANGED_V4,
		TS_SUPPLIER_EVENT_STATUS_LINE,
		TS_SUPPLIER_EVENT_PACKET
	}

	[TypeLibType(TypeLibTypeFlags.FNonExtensible), Guid("f77def7e-9f50-4c2e-9f39-851784b04fd8")]
	public enum tagSupplierProperties {
		TS_SUPPLIER_PROPERTY_SUPPORT_TICK_TREND = 1
	}

	[Guid("f77def7e-9f50-4c2e-9f39-851784b04fd8"), TypeLibType(TypeLibTypeFlags.FNonExtensible)]
	public enum tagSymListDataStructVersion {
		/// <summary>
		/// SYM_LIST_DATA_V1 takes the default value 0 and SYM_LIST_DATA_V2 is set to 2, so no
		/// member has the value 1.
		/// </summary>
		SYM_LIST_DATA_V1,
		SYM_LIST_DATA_V2 = 2
	}
}
