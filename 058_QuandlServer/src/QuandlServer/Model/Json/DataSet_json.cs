using Newtonsoft.Json;
using System;

namespace QuandlServer.Model.Json
{
    /// <summary>A dataset (a symbol) of a database (an exchange), as the metadata answers and the
    /// symbol cache hold it.</summary>
    public class Symbol_json
    {
        [JsonProperty("database_code")]
        public string DatabaseCode { get; set; }

        [JsonProperty("dataset_code")]
        public string DatasetCode { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("refreshed_at")]
        public string RefreshedAt { get; set; }

        [JsonProperty("oldest_available_date")]
        public DateTime OldestAvailableDate { get; set; }

        [JsonProperty("newest_available_date")]
        public DateTime NewestAvailableDate { get; set; }
    }

    /// <summary>The answer of datasets/{db}/{code}/metadata.json.</summary>
    public class SymbolDataSet_json
    {
        [JsonProperty("dataset")]
        public Symbol_json Symbol { get; set; }
    }

    /// <summary>The rows of a dataset: one row a day, the columns named by ColumnNames.</summary>
    public class Data_json
    {
        [JsonProperty("column_names")]
        public string[] ColumnNames { get; set; }

        [JsonProperty("data")]
        public object[][] Data { get; set; }
    }

    /// <summary>The answer of datasets/{db}/{code}/data.json.</summary>
    public class DataSet_json
    {
        [JsonProperty("dataset_data")]
        public Data_json DatasetData { get; set; }
    }
}
