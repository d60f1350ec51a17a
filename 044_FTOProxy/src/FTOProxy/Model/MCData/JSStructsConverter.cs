/*
 * Deserializes JSON with shared settings that ignore $-prefixed metadata and leave date-like text
 * unparsed by the reader. IsoDateTimeConverter then reads DateTime members, treating strings
 * without an offset as UTC.
 */
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace FTOProxy.Model.MCData
{
	internal static class JSStructsConverter
	{
		public static T DeserializeObject<T>(string json)
		{
			return JsonConvert.DeserializeObject<T>(json, Settings);
		}

		public static readonly JsonSerializerSettings Settings = new JsonSerializerSettings {
			MetadataPropertyHandling = MetadataPropertyHandling.Ignore,
			DateParseHandling = DateParseHandling.None,
			Converters = {
				new IsoDateTimeConverter
				{
					DateTimeStyles = DateTimeStyles.AssumeUniversal
				}
			}
		};
	}
}
