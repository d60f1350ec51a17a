/*
 * Classifies each trade against the current ask and bid and tracks whether trades move up or down.
 * Update returns one int that combines a TORLAFENTradeType position bit with a trend bit, then
 * stores the trade as the new previous price.
 */
using System;

namespace PRILEDEX
{
    public struct PriceTrendInfo
    {
        public double m_PrevTrade;
        public TORLAFENTradeType m_PriceTrend;

        public PriceTrendInfo(double PrevTrade)
        {
            m_PriceTrend = TORLAFENTradeType.TradeType_Unknown;
            m_PrevTrade = PrevTrade;
        }

        public bool IsInited()
        {
            // A previous trade of exactly 0 counts as not set, so a real zero price also skips the
            // trend step.
            return !((double)0 == m_PrevTrade);
        }

        public int Update(float Ask, float Bid, float Trade)
        {
            if (IsInited())
            {
                if (Trade > m_PrevTrade)
                    m_PriceTrend = TORLAFENTradeType.TradeType_TREND_UP;
                else if (Trade < m_PrevTrade)
                    m_PriceTrend = TORLAFENTradeType.TradeType_TREND_DOWN;
            }

            var AskBest = Math.Abs(Ask - Trade);
            var BidBest = Math.Abs(Bid - Trade);

            // A trade nearer the ask means up and a trade nearer the bid means down, while an
            // equal distance keeps the current price trend.
            TORLAFENTradeType BestTrend = (AskBest < BidBest) ? TORLAFENTradeType.TradeType_TREND_UP :
                                        ((AskBest > BidBest) ? TORLAFENTradeType.TradeType_TREND_DOWN : m_PriceTrend);

            // With Ask 10.5, Bid 10.25 and Trade 10.5 after a previous trade of 10.25, the trend
            // is up and the position is ASK, giving 2048 | 65536 = 67584. When Ask, Bid and Trade
            // are all equal, BID wins only if the current price trend is down.
            var iTrend = (Trade == Bid && (TORLAFENTradeType.TradeType_TREND_DOWN == BestTrend || Trade != Ask))
                ? ((int)TORLAFENTradeType.TradeType_BID)
                : ((Trade == Ask)
                    ? (int)TORLAFENTradeType.TradeType_ASK
                    : ((Trade > Ask)
                        ? (int)TORLAFENTradeType.TradeType_ABOVE_ASK
                        : ((Trade < Bid)
                            ? (int)TORLAFENTradeType.TradeType_BELOW_BID
                            : (int)TORLAFENTradeType.TradeType_BETWEEN_ASK_BID)));
            iTrend |= (int)BestTrend;

            m_PrevTrade = Trade;
            return iTrend;
        }
    }
}
