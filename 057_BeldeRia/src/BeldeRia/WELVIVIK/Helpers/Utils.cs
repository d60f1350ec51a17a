/*
 * Turns authentication wait statuses into what the user sees. ToViewMessage maps each known status
 * to a localized resource string, and ToView gives a dedicated control for the one status that
 * needs one. IsNewUserAndLicense returns true unconditionally.
 */
using BeldeRia.Properties;
using System.Windows;
using System.Windows.Threading;

namespace BeldeRia.WELVIVIK.Helpers
{
	public static class Utils
	{
		public static bool IsNewUserAndLicense()
		{
			return true;
		}

		public static string ToViewMessage(this torlelio.interop.EAUWaitStatus status)
		{
			switch (status)
			{
				case torlelio.interop.EAUWaitStatus.AUWaitStatus_InvalidUserOrPassword:
					return WELVIVIKResource.Error_InvalidUserOrPassword;
				case torlelio.interop.EAUWaitStatus.AUWaitStatus_ConnectionError:
				// Both connection-error statuses share one message.
				case torlelio.interop.EAUWaitStatus.AUWaitStatus_LogonConnectionError:
					return WELVIVIKResource.Error_LogonConnectionError;
				case torlelio.interop.EAUWaitStatus.AUWaitStatus_OfflineExpired:
					return WELVIVIKResource.Error_OfflineExpired;
				case torlelio.interop.EAUWaitStatus.AUWaitStatus_UnknownError:
					return WELVIVIKResource.Error_UnknownError;
				case torlelio.interop.EAUWaitStatus.AUWaitStatus_UserDisabled:
					return WELVIVIKResource.Error_UserDisabled;
				case torlelio.interop.EAUWaitStatus.AUWaitStatus_LicInvalidStatus:
					return WELVIVIKResource.Error_LicInvalidStatus;
				case torlelio.interop.EAUWaitStatus.AUWaitStatus_LicNotFound:
					return WELVIVIKResource.Error_LicNotFound;
				case torlelio.interop.EAUWaitStatus.AUWaitStatus_UnknownAuthErrorCode:
					return WELVIVIKResource.Error_UnknownAuthErrorCode;
				case torlelio.interop.EAUWaitStatus.AUWaitStatus_AppDisabled:
					return WELVIVIKResource.Error_AppDisabled;
				case torlelio.interop.EAUWaitStatus.AUWaitStatus_AppNotFound:
					return WELVIVIKResource.Error_AppNotFound;
				case torlelio.interop.EAUWaitStatus.AUWaitStatus_UpdateFailed:
					return WELVIVIKResource.Error_UpdateFailed;
				case torlelio.interop.EAUWaitStatus.AUWaitStatus_DataAccessDenied:
					return WELVIVIKResource.Error_DataAccessDenied;
				case torlelio.interop.EAUWaitStatus.AUWaitStatus_UpdateNotEnoughSpace:
					return WELVIVIKResource.Error_UpdateNotEnoughSpace;
				default:
					// A status without its own case shows its enum name, so new statuses still
					// display some text.
					return status.ToString();
			}
		}

		public static FrameworkElement ToView(this torlelio.interop.EAUWaitStatus status)
		{
			switch (status)
			{
				// ServerError is the only status that maps to a control.
				case torlelio.interop.EAUWaitStatus.AUWaitStatus_ServerError:
					return new Autorization.ViewElements.AUWaitStatus_ServerErrorControl();
				default:
					// Every other status returns null here, so callers need a null check before
					// showing the control.
					return null;
			}
		}
	}
}
