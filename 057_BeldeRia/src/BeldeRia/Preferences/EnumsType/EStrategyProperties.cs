/*
 * Strategy property pages as bit flags. AllBesidesDynamic is 15, the union 1|2|4|8, which leaves
 * out DynamicTrading (16).
 */
namespace BeldeRia.Preferences.EnumsType
{
    public enum EStrategyProperties
    {
        All = 0,
        Properties = 1,
        AutoTrading = 2,
        Backtesting = 4,
        Alerts = 8,
        AllBesidesDynamic = 15,
        DynamicTrading = 16
    }
}
