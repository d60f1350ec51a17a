/*
 * Option enums for a custom message box: the icon, the button set, the result, the content
 * elements, and where a custom view is placed.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Interop;
using ColView = WPFGraph.Controls.ColumnDefinition;
using RowView = WPFGraph.Controls.RowDefinition;
using TextBlockView = WPFGraph.Controls.TextBlock;

namespace WPFControls {
	public enum CustomMessageBoxImage {
		None = 0,
		Information = 1,
		Warning = 2,
		Error = 3,
		Question = 4,
	}

	/// <summary>
	/// Buttons and content take implicit values from 0 in declaration order, so inserting a member
	/// shifts every later value. Image and result fix their numbers explicitly.
	/// </summary>
	public enum CustomMessageBoxButtons {
		OK,
		OKNotAsk,
		Cancel,
		Yes,
		YesType,
		YesAll,
		No,
		NoType,
		NoAll,
		OKCancel,
		OKCancelNotAsk,
		YesNo,
		YesNoCancel,
		All,
		AllNoTypes,
		YesNoNotAsk,
		RetryAbort,
		ApplyCancel, 
		ApplyCancelNotAsk,
		RetryAbortIgnore,
	}

	/// <summary>
	/// Results include NotAsk variants (OKNotAsk, YesNotAsk, NoNotAsk, ApplyNotAsk) alongside the
	/// plain answers.
	/// </summary>
	public enum CustomMessageBoxResult {
		None = 0,
		OK = 1,
		OKNotAsk = 2,
		Cancel = 3,
		Yes = 4,
		YesType = 5,
		YesAll = 6,
		YesNotAsk = 7,
		No = 8,
		NoType = 9,
		NoAll = 10,
		NoNotAsk = 11,
		Retry = 12,
		Abort = 13,
		Apply = 14,
		ApplyNotAsk = 15,
		Ignore = 16,
	}

	public enum CustomMessageBoxContent {
		BtnOK,
		BtnApply,
		BtnYes,
		BtnRetry,
		BtnAbort,
		BtnNo,
		BtnCancel,
		BtnIgnore,
		ChkAllType,
		ChkAll,
		ChkNotAsk,
	}

	public enum CustomMessageBoxCustomViewPosition {
		None,
		Top,
		TopInScroll,
		BottomInScroll,
		Bottom,
		StretchOnly
	}
}
