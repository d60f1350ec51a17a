using System;
using System.Collections.Generic;
using ATCenterProxy.interop;

namespace PowerLanguage
{
    /// <summary>The strategy's state on the current bar.</summary>
    public interface IStrategyPerformance
    {
        /// <summary>Contracts held: above 0 long, below 0 short.</summary>
        int MarketPosition { get; }
        double OpenEquity { get; }
        double ConvertCurrency(DateTime when, MTPA_MCSymbolCurrency from, MTPA_MCSymbolCurrency to, double value);
    }

    public interface IPortfolioPerformance
    {
        double NetProfit { get; }
        double OpenPositionProfit { get; }
    }

    /// <summary>A position of the strategy with the trades that opened and closed it.</summary>
    public interface IMarketPosition
    {
        int EntriesToday(DateTime date);
        int ExitsToday(DateTime date);
    }

    public interface IStrategy : IStudy
    {
        double InitialCapital { get; }
        double InterestRate { get; }
        IPortfolioPerformance Portfolio { get; }
        IEnumerable<IMarketPosition> Positions { get; }
    }

    /// <summary>A strategy of a portfolio, with the signals that trade it.</summary>
    public interface IPortfolioStrategy
    {
        bool AllowEntries { get; set; }
        IDictionary<string, object> PortfolioData { get; }
        IStrategy[] Signals { get; }
    }

    /// <summary>A portfolio-level study over many strategies.</summary>
    public interface IPortfolio
    {
        IROList<IPortfolioStrategy> PortfolioStrategies { get; }
        MTPA_MCSymbolCurrency PortfolioCurrency { get; }
    }
}

namespace PowerLanguage.Strategy
{
    /// <summary>A signal: a study that trades. Its account values come from the engine.</summary>
    public abstract class SignalObject : CStudyControl, IStrategy
    {
        protected SignalObject() { }

        public virtual double InitialCapital { get; set; }
        public virtual double InterestRate { get; set; }
        public virtual IPortfolioPerformance Portfolio { get; set; }
        public virtual IEnumerable<IMarketPosition> Positions { get; set; }
    }
}
