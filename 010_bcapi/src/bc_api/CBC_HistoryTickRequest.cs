/*
 * Wraps a tick history request with a transaction id, which stays -1 until SetTransID assigns one;
 * GetReqSymb returns Symbol unchanged.
 */
using ddfplus;
using ddfplus.Historical.Client;

namespace bc_api
{
    public class CBC_HistoryTickRequest : TickRequest, IBC_HistoryRequest
    {
        protected long m_TransID;

        public CBC_HistoryTickRequest()
        {
            SetTransID(-1);
        }
        public void SetTransID(long TransID)
        {
            m_TransID = TransID;
        }
        public long GetTransID()
        {
            return m_TransID;
        }
        public string GetReqSymb()
        {
            return Symbol;
        }
    }
}
