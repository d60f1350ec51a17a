/*
 * Categories for registry items; Other is 0 and each following member is one higher.
 */
namespace RSUtility.EnumsType
{
    /// <summary>Категория.
    /// </summary>
    public enum CategotyType
    {
        Other,
        Charting,
        Trading,
        Datafeeds,
        Logs,
        SuperScanner,
        Alerts,
        Global,
    }
}
