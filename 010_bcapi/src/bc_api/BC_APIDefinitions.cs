using System;
using System.Runtime.InteropServices;

using ddfplus;

namespace bc_api
{
    #region RT, Contract data

    /// <summary>
    /// Sequential layout with Unicode charset fixes field order for COM clients, so reordering or
    /// inserting fields changes the record seen on the native side.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode), Guid("77F1F6C0-5CD9-45CB-B373-2D2CC373E074")]
    [ComVisible(true)]
    public struct BCContractData
    {
        [MarshalAs(UnmanagedType.BStr)]
        public string m_Symbol;
        [MarshalAs(UnmanagedType.BStr)]
        public string m_ExchangeCode;
        [MarshalAs(UnmanagedType.BStr)]
        public string m_Description;
        /// <summary>
        /// A .NET char is two bytes but is marshaled here as a single byte, so only values below
        /// 256 survive the trip to COM.
        /// </summary>
        [MarshalAs(UnmanagedType.I1)]
        public char m_ExpMonth;
        [MarshalAs(UnmanagedType.I4)]
        public int m_TickIncr;
        /// <summary>
        /// Also marshaled as one byte, so only single-byte codes such as U, L or G fit.
        /// </summary>
        [MarshalAs(UnmanagedType.I1)]
        public char m_BaseCode; // U, L or G
        [MarshalAs(UnmanagedType.I4)]
        public int m_UnitCode; // unit to .01c conversion
        public double m_PointValue;
        public DateTime m_ExpDate;
    }

    /// <summary>
    /// Strings go out as BSTR; the other fields keep their declared order, so field moves break
    /// existing COM consumers.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    [ComVisible(true), Guid("fc2f5894-50e6-4a84-8482-326cb8367113")]
    public struct BCRTData
    {
        [MarshalAs(UnmanagedType.BStr)]
        public string m_Symbol;

        public float m_Last;  // Last Traded Price
        public uint m_LastVol; // Last Traded Volume
        public float m_Ask;    // Offer Price
        public uint m_AskVol;  // Offer Volume
        public float m_Bid;    // Bid Price
        public uint m_BidVol;  // Bid Volume
        public float m_Open;   // Open Price
        public float m_High;   // High Price
        public float m_Low;    // Low Price
        public float m_Prev;   // Previous day'sprices
        public uint m_TotalVol; // Total volume in contract

        public DateTime m_LastTime; //DateTime of last quote.
        /// <summary>
        /// Unlike the contract record, this char carries no MarshalAs attribute, so it uses the
        /// default char marshaling for the Unicode charset.
        /// </summary>
        public char m_ExchangeCode;

        public DateTime m_LastTimeLocal; //Date Time of last quote, local time zone
        public char m_Element;
    }

#endregion RT, Contract data
}
