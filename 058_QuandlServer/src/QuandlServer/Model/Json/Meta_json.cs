/*
 * Paging metadata of a Quandl list response, deserialized by Json.NET from snake_case keys.
 * PrevPage and NextPage are strings, so they stay null when the JSON has no value. Numeric fields
 * missing from the JSON stay 0.
 */
using Newtonsoft.Json;
using System;

namespace QuandlServer.Model.Json
{
    public class Meta_json
    {
        [JsonProperty("query")]
        public string Query { get; set; }

        [JsonProperty("per_page")]
        public Int64 PerPage { get; set; }

        [JsonProperty("current_page")]
        public Int64 CurrentPage { get; set; }

        [JsonProperty("prev_page")]
        public string PrevPage { get; set; }

        [JsonProperty("total_pages")]
        public Int64 TotalPages { get; set; }

        [JsonProperty("total_count")]
        public Int64 TotalCount { get; set; }

        [JsonProperty("next_page")]
        public string NextPage { get; set; }

        [JsonProperty("current_first_item")]
        public Int64 CurrentFirstItem { get; set; }

        [JsonProperty("current_last_item")]
        public Int64 CurrentLastItem { get; set; }
    }
}
