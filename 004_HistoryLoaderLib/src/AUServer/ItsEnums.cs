/*
 * Declares internal integer-coded enumerations for the AUServer namespace: data parameter
 * selectors, feature identifiers, authorization result codes and authorization states. Nothing
 * here reads or writes them, so each member only names a number, and changing a value changes the
 * integer that any cast or comparison sees.
 */
namespace AUServer
{
	// Enumerators.
	internal enum eAUDataParams
	{
		e2_Undefined = 0,
		e2_AuxData_0 = 1,
		e2_AuxData_2 = 2,
		e2_ForceThrow = 3,
		e2_ProxyData = 4,
		e2_Logout = 5,
		e2_RememberLicence = 6,
		e2_SetStarted = 7,
		e2_RegUser = 8,
		/// <summary>
		/// Numbering jumps from 8 to 16 here and later from 20 to 32, so these values are not a
		/// dense sequence and cannot serve as array indexes.
		/// </summary>
		e2_UserKey = 16,
		e2_UpdateLicenses = 17,
		e2_ForceUpdate = 18,
		e2_UserKey2 = 19,
		e2_LicensesUpdateState = 20,
		e2_LicFeatures = 32,
		e2_AuxLicenses = 33,
		e2_AuxLicenseFeatures = 34,
		e2_AuxFeatures = 35,
        e2_AuxCode = 36,
        e2_AuxTrial = 37
	}

	/// <summary>
	/// Values start at 3, so default(eAuthFeature) is 0 and matches no named member.
	/// </summary>
	internal enum eAuthFeature
	{
		eAuthFeature_COMAuto = 3,
		eAuthFeature_FastATSwitch = 4,
		eAuthFeature_VPDrawing = 5,
		eAuthFeature_PortfolioTrader = 6,
		eAuthFeature_WFMatrixOptimization = 7,
		eAuthFeature_FTOrderMonitor = 8,
		eAuthFeature_HistoryLoader = 9,
		eAuthFeature_DynamicTrading = 10
	}

	internal enum eAuthorizeCodes
	{
		e2_AUTH_CODE_INVALID_ARGS = 0,
		e2_AUTH_CODE_REG_SUCCESS = 1,
		e2_AUTH_CODE_LOGON_SUCCESS = 2,
		e2_AUTH_CODE_LOGON_NO_LICENSES = 3,
		e2_AUTH_CODE_APP_NOT_FOUND = 4,
		e2_AUTH_CODE_USER_NOT_FOUND = 5,
		e2_AUTH_CODE_INVALID_PASSWORD = 6,
		e2_AUTH_CODE_USER_DISABLED = 7,
		e2_AUTH_CODE_APP_DISABLED = 8,
		e2_AUTH_CODE_LIC_SUCCESS = 9,
		e2_AUTH_CODE_TRIAL_LIC_SUCCESS = 10,
		e2_AUTH_CODE_LIC_NOT_FOUND = 11,
		e2_AUTH_CODE_LIC_EXPIRED = 12,
		e2_AUTH_CODE_LIC_EXCEEDED = 13,
		e2_AUTH_CODE_PING_SUCCESS = 14,
		e2_AUTH_CODE_PING_BREAK = 15,
		e2_AUTH_CODE_PING_THROWN = 16,
		e2_AUTH_CODE_DATA_UPDATE = 17,
		e2_AUTH_CODE_DATA_UPDATE_FAIL = 18,
		e2_AUTH_CODE_DATA_UPDATE_SUCCESS = 19,
		e2_AUTH_CODE_DATA_ACCESS_DENIED = 20,
		e2_AUTH_CODE_LIC_AMBIGUOUS = 21,
		e2_AUTH_CODE_LIC_INVALID_STATUS = 22,
		e2_AUTH_CODE_UNKNOWN = 23,
		e2_AUTH_CODE_LOGOUT = 24,
		e2_AUTH_CODE_DATA_UPDATE_ACCESS_DENIED = 25,
		e2_AUTH_CODE_DATA_UPDATE_NOT_ENOUGH_SPACE = 26,
		/// <summary>
		/// From here the codes form a high block that is not declared in numeric order; 65484 is
		/// the smallest of it, so range checks must use the values, not the listing order.
		/// </summary>
		e2_AUTH_CODE_SVR_NO_ACCESS = 65518,
		e2_AUTH_CODE_OFFLINE_EXPIRED = 65504,
		e2_AUTH_CODE_LOGON_SVR_NO_ACCESS = 65505,
		e2_AUTH_CODE_SERVER_ERROR = 65506,
		e2_AUTH_CODE_UPDATE_AVAILABLE = 65515,
		e2_AUTH_CODE_INTERNAL_ERROR = 65484,
		e2_AUTH_CODE_UNDEFINED = 65520
	}

	internal enum eAuthorizeStates
	{
		/// <summary>
		/// Each state sits at the top of the signed 16-bit range, and default(eAuthorizeStates) is
		/// 0, which is none of them.
		/// </summary>
		e2_AUTH_STATE_INVALID = 32767,
		e2_AUTH_STATE_VALID = 32766,
		e2_AUTH_STATE_PENDING = 32765
	}
}
