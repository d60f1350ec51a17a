using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Globalization;

namespace QuandlServer.Model.Http
{
    /// <summary>How the answers of the web API are read: ISO dates, unknown fields ignored.</summary>
    public static class Converter
    {
        public static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            MetadataPropertyHandling = MetadataPropertyHandling.Ignore,
            DateParseHandling = DateParseHandling.None,
            MissingMemberHandling = MissingMemberHandling.Ignore,
            Converters = { new IsoDateTimeConverter { DateTimeStyles = DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal } },
        };
    }
}
