/*
 * Carries the state of one HTTP symbol-list request between the code that sends it and the code
 * that reads its response, including the read buffer, the accumulated text and a completion flag.
 */
using System.Text;
using System.Net;
using System.IO;
using System.Threading;

namespace bc_api
{
    public class SymListRequestState
    {
        public StringBuilder requestData;
        public byte[] bufferRead;
        public HttpWebRequest request;
        public Stream responseStream;
        public string symbol;
        public string exchange;
        public int count;

        /// <summary>
        /// Starts unsignaled, so a thread waiting on it blocks until Set is called.
        /// </summary>
        public ManualResetEvent allDone = new ManualResetEvent(false);

        /// <summary>
        /// The buffer is 1 MiB, allocated once per state object.
        /// </summary>
        public const int BUFFER_SIZE = 1048576;

        public bool completed;

        public SymListRequestState()
        {
            bufferRead = new byte[BUFFER_SIZE];
            requestData = new StringBuilder("");
            request = null;
            responseStream = null;
            symbol = "";
            exchange = "";
            count = 0;
            completed = false;
        }
    }
}
