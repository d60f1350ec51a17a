// Declarations of the host's automation type library that the wrappers use and no part holds.
// Only the members the code names are declared. The type library itself is not at hand: its IID
// for IParams and the numeric values of the enums below are not known from the code, so the IID is
// a new one and the enum members carry their declaration order. A call through them reaches a
// running host only once these match its type library.
using System.Runtime.InteropServices;

namespace BraraVex
{
	/// <summary>
	/// A property bag of the host (a series' attributes, a strategy's trade manager properties), read
	/// and written by key. The value is a VARIANT: callers take it as string, number or bool.
	/// </summary>
	[ComImport, Guid("738b3ab7-0925-4bce-8cab-7eda0003f873"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IParams
	{
		[DispId(0)]
		dynamic this[[In] object key] { get; set; }
	}

	/// <summary>The attributes of a chart's series (ISeria.Attributes).</summary>
	public enum tagSeriaAttributeType
	{
		saInstrumentName,
		saResolutionSize,
		saResolution
	}

	/// <summary>The trade manager properties of a chart's strategy (IMCStrategy.Properties).</summary>
	public enum tagMCTradeManagerProp
	{
		MCTM_PROP_SELECTED_STRATEGY,
		MCTM_PROP_SELECTED_PROFILE,
		MCTM_PROP_SYNC_MODE,
		MCTM_PROP_INITIAL_POSITION_JUSTIFICATION
	}

	/// <summary>The kinds of a workspace's windows (IMCWindow.Type).</summary>
	public enum MCWindowTypes
	{
		mcwtChart
	}
}
