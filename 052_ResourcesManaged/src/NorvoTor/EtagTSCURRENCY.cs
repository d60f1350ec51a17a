namespace NorvoTor
{
    /// <summary>
    /// Валюта, на которую ориентирован Терминал - базовая характеристика
    /// </summary>
    public enum EtagTSCURRENCY
    {
        TS_CURRENCY_NONE,
        TS_CURRENCY_USD,
        TS_CURRENCY_EUR,
        TS_CURRENCY_AUD,
        TS_CURRENCY_GBP,
        TS_CURRENCY_NZD,
        TS_CURRENCY_CAD,
        TS_CURRENCY_CHF,
        TS_CURRENCY_HKD,
        TS_CURRENCY_JPY,
        TS_CURRENCY_NOK,
        TS_CURRENCY_SEK,
        TS_CURRENCY_SGD,
        TS_CURRENCY_TRY,
        TS_CURRENCY_ZAR,
        /// <summary>
        /// Must stay after the last real currency, because loops use its value as the number of
        /// currencies.
        /// </summary>
        TS_CURRENCY_COUNT,
        /// <summary>
        /// Shares the value 15 with TS_CURRENCY_COUNT, so the two cannot be told apart by value.
        /// </summary>
        TS_CURRENCY_QM_IMPORT_UNINITIALIZED = 15 // для получения данных из импорта QM 3.x

    }
}
