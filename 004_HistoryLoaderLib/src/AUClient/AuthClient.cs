/*
 * Holds a COM authorization client and a COM server reference, and decodes a packed authorization
 * status into the State and Code properties. It asks the authorization client for feature support
 * and per-user keys through GetAUData. Dispose releases both references.
 */
using System;
using System.Runtime.InteropServices;
using AUServer;
using tsServer.interop;

namespace AUClient
{
	internal class AuthClient : IDisposable
	{
        private IAUClient pAUClient;
        private CtsServer tsServer;
		
        public eAuthorizeStates State { get; set; }
        public eAuthorizeCodes Code { get; set; }

        /// <summary>
        /// Splits the packed status into two 16-bit halves. The high half becomes State and the low
        /// half becomes Code. For example, 0x00020005 gives State 2 and Code 5.
        /// </summary>
        private void AuthStateChanged(int authState)
        {
            State = (eAuthorizeStates)HIWORD(authState);
            Code = (eAuthorizeCodes)LOWORD(authState);
        }

        static int HIWORD(int val)
        {
            return (val >> 16) & 0xffff;
        }

        static int LOWORD(int val)
        {
            return (val & 0xffff);
        }
		#region PUBLIC METHODS

		#region IsSupportFeature

        /// <summary>
        /// Support is reported only by whether GetAUData throws. The value written back into feat
        /// is not read, so any call that returns normally yields true.
        /// </summary>
        public bool IsSupportFeature(eAuthFeature feature)
        {
            object feat = (uint)feature;
            try
            {
                pAUClient.GetAUData((int)eAuthDataIndexes.adiSupportFeature, ref feat);
                return true;
            }
            catch { }

            return false;
        }
		#endregion

		#region GetKeyFor

        /// <summary>
        /// GetAUData replaces the boxed user id with the key. Any exception returns null, including
        /// one from the cast to string.
        /// </summary>
        public string GetKeyFor(long forUserID)
        {
            object oUser = forUserID;
            try
            {
                pAUClient.GetAUData((int)eAuthDataIndexes.adiSubSystemKey, ref oUser);
                return (string)oUser;
            }
            catch { }
            return null;
        }
		#endregion

		#endregion
		
		public void Dispose()
		{
			ReleaseComRef(pAUClient);
			pAUClient = null;
			ReleaseComRef(tsServer);
			tsServer = null;
		}

		#region HELPERS METHODS
        /// <summary>
        /// Objects that are null or are not COM objects are skipped, so either field can be passed
        /// here unset.
        /// </summary>
        private static void ReleaseComRef<T>(T _ptr)
        {
            if ((!(object.ReferenceEquals(null, _ptr))) && Marshal.IsComObject(_ptr))
            {
                Marshal.ReleaseComObject(_ptr);
            }
        }
		#endregion
		
	}
}
