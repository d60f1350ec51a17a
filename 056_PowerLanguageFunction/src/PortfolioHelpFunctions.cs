/*
 * Extension methods used by portfolio-level studies. They compute equity and money or contract
 * sizing for an entry, convert amounts between the symbol's currency and the portfolio's currency,
 * block entries, and look up strategies by market position or symbol name. Anything that needs the
 * portfolio view goes through StudyAsPortfolio, which aborts execution when the study is not an
 * IPortfolio. CalcContractsForEntry reads a per-strategy PortfolioData entry under the
 * MoneyCostForInvestPerCtrct key, so that entry must be stored first. The position and symbol
 * lookups look only at each strategy's first signal and skip strategies that have none.
 */
using System;
using System.Collections.Generic;
using PowerLanguage;
using PowerLanguage.Strategy;
using PowerLanguage.Function;
using System.Runtime.CompilerServices;

namespace PowerLanguage.Function
{
    public static class PortfolioHelpFunctions
    {
        /// <summary>
        /// Key strings for entries in a strategy's PortfolioData.
        /// </summary>
        public static string PotentialEntryPrice = "PotentialEntryPrice";
        public static string MoneyCostForInvestPerCtrct = "MoneyCostForInvestPerCtrct";

        public static double PortfolioEquity(this IStrategy _this)
        {
            // Equity is the starting capital plus closed net profit plus the profit of open
            // positions.
            return _this.InitialCapital + _this.Portfolio.NetProfit + _this.Portfolio.OpenPositionProfit;
        }
        public static double CalcMoneyForEntryPerCntrct(this IStudy _this, double entryPrice, double portfolioLossPerCntrct)
        {
            // A non-negative argument is taken as a money amount as-is, while a negative one is
            // read as a percentage of one contract's value. For example, price 50, BigPointValue
            // 100 and -10 give 50*100*0.1 = 500.
            double result = (portfolioLossPerCntrct >= 0) ? portfolioLossPerCntrct : entryPrice * _this.Bars.Info.BigPointValue * (-1 * portfolioLossPerCntrct * 0.01);
            if (result < 0) _this.ExecControl.Abort("Unexpected negative value for MoneyForEntryPerCntrct.");
            return result;
        }

        public static int CalcContractsForEntry(this IStrategy _this, double percent, int strategyIndex)
        {
            double equityPerTrade = PortfolioEquity(_this) * percent * 0.01;
            IPortfolio portfolio = StudyAsPortfolio(_this);
            double moneyCostForInvestPerCtrct = _PortfolioDataUtils.safe_cast2double(portfolio.PortfolioStrategies[strategyIndex].PortfolioData[MoneyCostForInvestPerCtrct]);
            // One is subtracted after rounding up, so 10000 against a cost of 3000 gives
            // ceil(3.33) - 1 = 3, and an exact 9000 gives 2. A cost of zero or less yields 0
            // contracts.
            return (moneyCostForInvestPerCtrct > 0) ? (int)Math.Ceiling(equityPerTrade / moneyCostForInvestPerCtrct) - 1 : 0;
        }

        public static double FromSymbolToPortfolioCurrency(this IStudy _this, double money)
        {
            IPortfolio portfolio = StudyAsPortfolio(_this);
            // Converts at the current bar's time from the symbol's currency code to the portfolio
            // currency; the method below converts the other way.
            return _this.StrategyInfo.ConvertCurrency(_this.Bars.TimeValue, _this.Bars.Info.CurrencyCode, portfolio.PortfolioCurrency, money);
        }

        public static double FromPortfolioToSymbolCurrency(this IStudy _this, double money)
        {
            IPortfolio portfolio = StudyAsPortfolio(_this);
            return _this.StrategyInfo.ConvertCurrency(_this.Bars.TimeValue, portfolio.PortfolioCurrency, _this.Bars.Info.CurrencyCode, money);
        }

        public static void StrategiesDenyEntriesAll(this IPortfolio _this)
        {
            foreach (IPortfolioStrategy s in _this.PortfolioStrategies)
            {
                // Every strategy is blocked; nothing in this class turns entries back on.
                s.AllowEntries = false;
            }
        }

        public static int StrategiesInPosition(this IPortfolio _this, ref List<int> strategiesInPos)
        {
            // The three public wrappers pick long only, short only, or both sides.
            return _strategiesInPosition(_this, ref strategiesInPos, true, true);
        }

        public static int StrategiesInLong(this IPortfolio _this, ref List<int> strategiesInPos)
        {
            return _strategiesInPosition(_this, ref strategiesInPos, true, false);
        }

        public static int StrategiesInShort(this IPortfolio _this, ref List<int> strategiesInPos)
        {
            return _strategiesInPosition(_this, ref strategiesInPos, false, true);
        }

        private static int _strategiesInPosition(this IPortfolio _this, ref List<int> strategiesInPos, bool isLong, bool isShort)
        {
            // The list is cleared first, so afterwards it holds exactly the indexes found by this
            // call and its length equals the returned count.
            strategiesInPos.Clear();
            int strategiesInPosCnt = 0;
            for (int i = 0; i < _this.PortfolioStrategies.Count; i++)
            {
                var strategy = _this.PortfolioStrategies[i];
                // A positive market position on the first signal counts as long and a negative one
                // as short; strategies without signals are skipped.
                if ((strategy.Signals.Length > 0) && ((isLong && strategy.Signals[0].StrategyInfo.MarketPosition > 0) || (isShort && strategy.Signals[0].StrategyInfo.MarketPosition < 0)))
                {
                    strategiesInPos.Add(i);
                    ++strategiesInPosCnt;
                }
            }

            return strategiesInPosCnt;
        }


        public static IPortfolio StudyAsPortfolio(this IStudy _this)
        {
            IPortfolio _portfolio = _this as IPortfolio;
            // Abort is called for any study that is not an IPortfolio, which is why the methods
            // above route through here.
            if (_portfolio == null) _this.ExecControl.Abort("This function is supposed to be used only with *Investor* functions.");
            return _portfolio;
        }


        public static int GetFirstStrategyIndexBySymbolName(this IPortfolio _this, string symbolName)
        {
            // Returns the first index whose first signal trades the named symbol, or -1 when none
            // does.
            for (int i = 0; i < _this.PortfolioStrategies.Count; ++i)
            {
                var strategy = _this.PortfolioStrategies[i];
                if (strategy.Signals.Length > 0 && strategy.Signals[0].Bars.Info.Name == symbolName)
                {
                    return i;
                }
            }
            return -1;
        }

        public static int GetNextStrategyIndexBySymbolName(this IPortfolio _this, int startingIdx, string symbolName)
        {
            // The search includes startingIdx, so passing a previous match plus 1 moves on to the
            // next strategy for the same symbol.
            for (int i = startingIdx; i < _this.PortfolioStrategies.Count; ++i)
            {
                var strategy = _this.PortfolioStrategies[i];
                if (strategy.Signals.Length > 0 && strategy.Signals[0].Bars.Info.Name == symbolName)
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
