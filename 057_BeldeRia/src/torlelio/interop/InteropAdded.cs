// Types of the host's type library (torlelio) that the code uses and no part declares: written from
// their use. The enums' members are the ones the code names. Where the code compares a value with a
// number, the member has that number; the other numbers are not known from any part and follow the
// declaration order.
using System.Runtime.InteropServices;

namespace torlelio.interop
{
	/// <summary>The result of IAULogon.Wait / IAULicenses.WaitUpdate.</summary>
	public enum EAUWaitStatus
	{
		/// <summary>1: COMAutorizationDlg accepts a sign-in only when Wait() returns 1.</summary>
		AUWaitStatus_Success = 1,
		AUWaitStatus_Pending,
		AUWaitStatus_InvalidUserOrPassword,
		AUWaitStatus_ConnectionError,
		AUWaitStatus_LogonConnectionError,
		AUWaitStatus_ServerError,
		AUWaitStatus_UnknownError,
		AUWaitStatus_UnknownAuthErrorCode,
		AUWaitStatus_UserDisabled,
		AUWaitStatus_AppDisabled,
		AUWaitStatus_AppNotFound,
		AUWaitStatus_DataAccessDenied,
		AUWaitStatus_OfflineExpired,
		AUWaitStatus_NoLicenses,
		AUWaitStatus_AmbiguousLicense,
		AUWaitStatus_LicNotFound,
		AUWaitStatus_LicInvalidStatus,
		AUWaitStatus_LicExpired,
		AUWaitStatus_LicExceeded,
		AUWaitStatus_RegOK,
		AUWaitStatus_Logout,
		AUWaitStatus_Thrown,
		AUWaitStatus_Update,
		AUWaitStatus_UpdateSuccess,
		AUWaitStatus_UpdateFailed,
		AUWaitStatus_UpdateNotEnoughSpace
	}

	/// <summary>The flag of IAULogon.Logon.</summary>
	public enum EAULogonFlag
	{
		AULogonFlag_Logon,
		AULogonFlag_Update,
		AULogonFlag_Throw
	}

	public enum EAULicensesUpdateState
	{
		AULicensesUpdateState_Pending,
		AULicensesUpdateState_UpdateFailed
	}

	/// <summary>The embedded copy of CSGeneratorEnums.EMarketPosSyncDlgShowMode (046), same order.</summary>
	public enum EMarketPosSyncDlgShowMode
	{
		eMPSDSM_ShowDlg,
		eMPSDSM_DontShowDlg_UseFlat,
		eMPSDSM_DontShowDlg_UseChartMP,
		eMPSDSM_ShowDlgAlways,
		eMPSDSM_DontShowDlg_GetBrokerMP,
		eMPSDSM_DontShowDlg_DynamicTradingAssignLast
	}

	/// <summary>The base of the chart's settings elements; the derived interfaces repeat its members.</summary>
	[ComImport, TypeIdentifier, Guid("79f44969-cf11-477e-a82b-9d97c0330fd1")]
	public interface IElement
	{
	}

	[ComImport, TypeIdentifier, Guid("03f319a1-ac12-49f9-8f9d-e664c9ab6bd8")]
	public interface IValueElement
	{
	}

	[ComImport, TypeIdentifier, Guid("df48753a-5080-4c57-a126-8aabe89a5e81")]
	public interface IPriceTool
	{
	}
}

namespace torlelio.interop
{
	// The chart settings' element types that the TPO interfaces name; no code reads their members.
	// A coclass is declared as tlbimp does: an interface with its default interface's IID.

	public enum EMarkerType { }

	public enum EMarkerAlignment { }

	public enum EMarketProfileStyle { }

	public enum EBlockSize { }

	[ComImport, TypeIdentifier, Guid("68afef26-d331-4020-b001-c18acbf6d30c")]
	public interface ILettersSettings { }

	[ComImport, TypeIdentifier, Guid("68afef26-d331-4020-b001-c18acbf6d30c")]
	public interface CLettersSettings : ILettersSettings { }

	[ComImport, TypeIdentifier, Guid("6aba8285-1034-475b-bdb3-53a114795937")]
	public interface ICASSettings { }

	[ComImport, TypeIdentifier, Guid("6aba8285-1034-475b-bdb3-53a114795937")]
	public interface CCASSettings : ICASSettings { }

	/// <summary>A value element (its default interface is taken to be IValueElement).</summary>
	[ComImport, TypeIdentifier, Guid("03f319a1-ac12-49f9-8f9d-e664c9ab6bd8")]
	public interface CForcePriceIncrementElement : IValueElement { }

	[ComImport, TypeIdentifier, Guid("06003670-bc36-4ef2-9711-86036ef267d8")]
	public interface IBoxSettings { }
}

namespace pschart
{
	using torlelio.interop;

	public enum ECalculationMethod { }

	[ComImport, TypeIdentifier, Guid("4facff4e-09fb-49de-95cd-dbfd69aee7a5")]
	public interface CMarketProfileSettings : IMarketProfileSettings { }

	[ComImport, TypeIdentifier, Guid("0955f43c-dc65-4b58-8b45-2b5d2989435f")]
	public interface CValueAreaSettings : IValueAreaSettings { }

	[ComImport, TypeIdentifier, Guid("0f91006a-a24d-42c9-ae4b-d26f7270bbf4")]
	public interface CInitialBalanceRangeSettings : IInitialBalanceRangeSettings { }

	[ComImport, TypeIdentifier, Guid("6cabcd4e-59c2-42a3-8443-0b229d095d32")]
	public interface CPOCSettings : IPOCSettings { }

	[ComImport, TypeIdentifier, Guid("15f15497-579b-4a86-ac35-df4dc6e93325")]
	public interface CMidpointSettings : IMidpointSettings { }

	[ComImport, TypeIdentifier, Guid("78787417-ccd2-422c-8f9c-422c97362718")]
	public interface CVolumeProfileSettings : IVolumeProfileSettings { }

	[ComImport, TypeIdentifier, Guid("06003670-bc36-4ef2-9711-86036ef267d8")]
	public interface CValueAreaBoxSettings : IBoxSettings { }
}
