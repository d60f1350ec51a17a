/*
 * Thin wrappers around JavaScriptSerializer; FromJson fills members whose names match the JSON
 * fields, which is how SymbolInfo's short field names get their values.
 */
using System.Web.Script.Serialization;

namespace esSymSearch
{
	internal class JSONUtils
	{
		public static T FromJson<T>(string objString)
		{
			JavaScriptSerializer javaScriptSerializer = new JavaScriptSerializer();
			return javaScriptSerializer.Deserialize<T>(objString);
		}

		public static string ToJson<T>(T obj)
		{
			JavaScriptSerializer javaScriptSerializer = new JavaScriptSerializer();
			return javaScriptSerializer.Serialize(obj);
		}
	}
}
