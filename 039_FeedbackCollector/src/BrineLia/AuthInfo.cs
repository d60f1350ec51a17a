/*
 * Reads a fixed set of sign-in values from a COM helper once and serves them through static
 * read-only properties. The first property read builds the single instance, whose constructor
 * fills all seven fields in one GetAuthInfo call. Later reads return those cached values.
 */
namespace BrineLia
{
    using FeedbackCom.interop;

    internal class AuthInfo
    {
        static AuthInfo m_instance;

		private AuthInfo()
		{
			IFeedbackUtils fUtils = (IFeedbackUtils)new CFeedbackUtils();
			fUtils.GetAuthInfo(
				out m_MCUserName,
				out m_MCUserNameId,
				out m_MCUserId,
				out m_MCUserKey,
				out m_MCMachineId,
				out m_MCLicence,
				out m_MCSucceedLogged
			);
			// The COM reference is released as soon as the values are copied out, so no COM object
			// outlives the constructor.
			COMUtils.ReleaseComRef(fUtils);
			fUtils = null;
		}

		private static AuthInfo Instance
		{
			get
			{
				// The values are never refreshed after this first load.
				if ( m_instance == null)
					m_instance = new AuthInfo();

				return m_instance;
			}
		}

		public static string MCUserName { get { return Instance.m_MCUserName; } }
		public static string MCUserNameId { get { return Instance.m_MCUserNameId; } }
		public static string MCUserId { get { return Instance.m_MCUserId; } }
		public static string MCUserKey { get { return Instance.m_MCUserKey; } }
		public static string MCMachineId { get { return Instance.m_MCMachineId; } }
		public static string MCLicence { get { return Instance.m_MCLicence; } }
		public static bool MCSucceedLogged { get { return Instance.m_MCSucceedLogged; } }

		string m_MCUserName;
		string m_MCUserNameId;
		string m_MCUserId;
		string m_MCUserKey;
		string m_MCMachineId;
		string m_MCLicence;
		bool m_MCSucceedLogged;
	}
}
