namespace ResourcesManaged.EnumTypes
{
    /// <summary>
    ///  Стоп Ордер. Способы эмуляции исполнения Стоп Ордера
    /// </summary>
    public enum EStopOrdersEmulation
    {
        /// <summary>
        /// Position in this enum matches the order of the display lists in TradingSettingsVM.
        /// </summary>
        Native,             // нативный - по умолчнаию

        EmulateBidAsk,      // эмулировать по BidAsk        

        EmulateTrade        // эмулировать по Торговым сделкам
    }

    /// <summary>
    /// Лимитный Ордер. Способы эмуляции исполнения Лимитного Ордера
    /// </summary>
    public enum ELimitOrdersEmulation
    {
        /// <summary>
        /// Order must match the limit-order display list in TradingSettingsVM.
        /// </summary>
        Native,                          // нативный - по умолчнаию

        LimitByBidAsk,                   // Лимитный по BidAsk

        LimitByTrade,                    // Лимитный по Торговым сделкам

        MarketByBidAsk,                  // Рыночный по BidAsk, если ничего не ждем

        MarketByTrade                    // Рыночный по Торговым сделкам, если ничего не ждем    
    }
}
