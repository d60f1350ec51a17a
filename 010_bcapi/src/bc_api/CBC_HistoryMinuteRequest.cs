/*
 * Extends the minute history request with a transaction id that starts at -1 and turns FormT on at
 * construction; GetReqSymb returns Symbol unchanged.
 */
using ddfplus;
using ddfplus.Historical.Client;

namespace bc_api
{
    public class CBC_HistoryMinuteRequest : MinuteRequest, IBC_HistoryRequest
    {
        protected long m_TransID;

        public CBC_HistoryMinuteRequest()
        {
            SetTransID(-1);
            FormT = true;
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
