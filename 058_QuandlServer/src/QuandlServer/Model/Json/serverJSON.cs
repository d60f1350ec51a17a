/*
 * Maps the quandl_error object of an error response and turns it into one line of text.
 */
using Newtonsoft.Json;

namespace QuandlServer.Model.Json
{
    public class QuandlError_json
    {
        [JsonProperty("quandl_error")]
        public QuandlInnerError_json QuandlError { get; set; }

        /// <summary>
        /// Gives an empty string when there is no error or its message is blank. Otherwise it gives
        /// the message, with the code added when one is present, e.g. "Unknown key. Error code:
        /// E1".
        /// </summary>
        public override string ToString()
        {
            string outText = "";

            // --------- Package error ---------
            if (QuandlError != null && !string.IsNullOrWhiteSpace(QuandlError.Message))
            {
                if (!string.IsNullOrWhiteSpace(QuandlError.Code))
                    outText = string.Format("{0} Error code: {1}", QuandlError.Message, QuandlError.Code);
                else
                    outText = QuandlError.Message;
            }

            // --------- Return ---------
            return outText;
        }
    }

    public class QuandlInnerError_json
    {
        [JsonProperty("code")]
        public string Code { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }
    }
} //end QuandlServer.Model.Json
