/*
 * Plain data holders for symbol settings and order bookkeeping. A struct groups exchange, currency
 * and two alignment integers, a second struct pairs a contract string with order parameters, and a
 * class tracks a 64-bit order ID with completion and cancellation flags.
 */
using System;

namespace SAXO_API
{
    public struct SymbolSpecSettings
    {
        public string m_Exchange;
        public string m_Currency;
        public int m_dailyAlignment;
        public int m_alignmentTimezone;
        public SymbolSpecSettings(string Exchange, string Currency, int dailyAlignment, int alignmentTimezone)
        {
            m_Exchange = Exchange;
            m_Currency = Currency;
            m_dailyAlignment = dailyAlignment;
            m_alignmentTimezone = alignmentTimezone;
        }
    };

    public struct SOrderInfo
    {
        public string m_strContract;
        public TORLAFENOrderParams m_OrderParams;

        /// <summary>
        /// Copies both fields from another instance by plain assignment.
        /// </summary>
        public SOrderInfo(SOrderInfo oi)
        {
            m_strContract = oi.m_strContract;
            m_OrderParams = oi.m_OrderParams;
        }
        public SOrderInfo(string sContract)
        {
            m_strContract = sContract;
            // Parameters start at their type's default when only a contract is given.
            m_OrderParams = default(TORLAFENOrderParams);
        }
        public SOrderInfo(string sContract, TORLAFENOrderParams OrderParams)
        {
            m_strContract = sContract;
            m_OrderParams = OrderParams;
        }
        /// <summary>
        /// Returns false for a null or empty contract, so a default(SOrderInfo) reports as not
        /// initialized.
        /// </summary>
        public bool IsInitailized() { return m_strContract != null && m_strContract.Length > 0; }
    };

    public class CIntOrderInfo
    {
        /// <summary>
        /// Marshals the ID as an 8-byte signed integer when crossing into unmanaged code.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I8)]
        public Int64 m_IntOrderID;
        public bool m_CompleteStatus;
        public DateTime m_CompleteTime;
        public bool m_Cancelled;
        /// <summary>
        /// m_CompleteTime is not assigned here, so it keeps default(DateTime) until written.
        /// </summary>
        public CIntOrderInfo(Int64 IntOrderID)
        {
            m_IntOrderID = IntOrderID;
            m_CompleteStatus = false;
            m_Cancelled = false;
        }
    };
}
