/*
 * Numeric codes for currencies, data fields and bar resolutions. The explicit values matter when
 * codes are stored or exchanged, and declaration order does not.
 */
namespace CSGeneratorEnums
{
    public enum tagTSCURRENCY
    {
        TS_CURRENCY_NONE = 0,
        TS_CURRENCY_USD = 1,
        TS_CURRENCY_EUR = 2,
        TS_CURRENCY_AUD = 3,
        TS_CURRENCY_GBP = 4,
        TS_CURRENCY_NZD = 5,
        TS_CURRENCY_CAD = 6,
        TS_CURRENCY_CHF = 7,
        TS_CURRENCY_HKD = 8,
        TS_CURRENCY_JPY = 9,
        TS_CURRENCY_NOK = 10,
        TS_CURRENCY_SEK = 11,
        TS_CURRENCY_SGD = 12,
        TS_CURRENCY_TRY = 13,
        TS_CURRENCY_ZAR = 14,
        /// <summary>
        /// TS_CURRENCY_COUNT and the member after it both equal 15, so a value of 15 cannot be told
        /// apart, and ToString or parsing on it may yield either name.
        /// </summary>
        TS_CURRENCY_COUNT = 15,
        TS_CURRENCY_QM_IMPORT_UNINITIALIZED = 15,
    }
    public enum tagTSFIELDS
    {
        /// <summary>
        /// Field codes are sparse (200 to 206, 254, 255, 279), so they cannot serve as array
        /// indexes or be walked by incrementing.
        /// </summary>
        TS_BID_FIELD = 200,
        TS_TRADE_FIELD = 201,
        TS_ASK_FIELD = 202,
        TS_SPLIT_FIELD = 203,
        TS_DISTRIBUTION_FIELD = 204,
        TS_PRICE_MULTIPLIER_FIELD = 205,
        TS_VOLUME_MULTIPLIER_FIELD = 206,
        TS_BEST_BID_FIELD = 254,
        TS_BEST_ASK_FIELD = 255,
        TS_IMPLIED_VOLATILITY_FIELD = 279,
    }
    public enum tagTSRESOLUTIONS
    {
        TS_RESOLUTION_UNKNOWN = 0,
        TS_RESOLUTION_TICK = 1,
        /// <summary>
        /// TS_RESOLUTION_SECOND is 9 though it is listed second, so sorting or comparing
        /// resolutions by value does not follow their listed order.
        /// </summary>
        TS_RESOLUTION_SECOND = 9,
        TS_RESOLUTION_MINUTE = 2,
        TS_RESOLUTION_HOUR = 3,
        TS_RESOLUTION_DAY = 4,
        TS_RESOLUTION_WEEK = 5,
        TS_RESOLUTION_MONTH = 6,
        TS_RESOLUTION_YEAR = 7,
        TS_RESOLUTION_VALUE = 8,
        TS_RESOLUTION_QUARTER = 10,
        TS_RESOLUTION_POINTS = 11,
        TS_RESOLUTION_PRICE_CHANGE = 12,
        TS_RESOLUTION_ORIGINAL_POINTS = 13,
        TS_RESOLUTION_POINT_AND_FUGURE = 14,
        TS_RESOLUTION_KAGI = 15,
        TS_RESOLUTION_LINE_BREAK = 16,
        TS_RESOLUTION_RENKO = 17,
        TS_RESOLUTION_HEIKIN_ASHI = 18,
        TS_RESOLUTION_FOOTPRINT = 19,
        TS_RESOLUTION_CUMDELTA = 20,
    }
}
