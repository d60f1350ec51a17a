/*
 * Declares fixed-layout data shapes for symbol details, ticks, bars and status-line snapshots,
 * plus enums with explicit values for request modes, resolutions, symbol categories, price-scale
 * codes and status-line fields. Every struct uses sequential layout with one-byte packing, so
 * fields follow one another with no padding and each struct's size is the plain sum of its field
 * sizes.
 */
using System;

namespace IxteTo.DataFeeds
{
#pragma warning disable 1591

    /// <summary>
    /// With no padding the struct is 831 bytes: 799 from the fixed buffers, 24 from three doubles
    /// and 8 from two ints. The fixed-size buffers are why it has to be declared unsafe.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=1)]
    public unsafe struct SymbolInfo2
    {
        /// <summary>
        /// Text is held inline in sbyte buffers of set length rather than as string references, and
        /// no field records how much of each buffer is in use.
        /// </summary>
        public fixed sbyte root[64];
        public fixed sbyte description[80];
        public fixed sbyte secType[10];
        public fixed sbyte expiry[32];
        public fixed sbyte interval[32];
        public double strike;
        public fixed sbyte option_type[16];
        public fixed sbyte exchange[32];
        public fixed sbyte currency[10];
        public fixed sbyte symbol_name[64];
        public fixed sbyte market_name[32];
        public fixed byte __sessions[396];
        public int priceScale;
        public double pointValue;
        public double minMovement;
        public int dailyLimit;
        public fixed sbyte scusip[15];
        public fixed sbyte country[16];
    }

    
    /// <summary>
    /// The tick is 28 bytes: 8 each for Ticks and Price and 4 each for Volume, Status and Stub.
    /// Default packing would round it up to 32.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=1)]
    public struct STick2
    {
        public long Ticks;
        public double Price;
        public uint Volume;
        public int Status;
        public uint Stub;
    }

    
    /// <summary>
    /// The bar is 80 bytes: a long and four doubles take 40, eight uint counters take 32, and
    /// Status and the float OpenInterest take 4 each.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=1)]
    public struct SBarEx2
    {
        public long Ticks;
        public double Open;
        public double High;
        public double Low;
        public double Close;
        public uint UpVolume;
        public uint DownVolume;
        public uint UnchangedVolume;
        public uint TotalVolume;
        public uint UpTicks;
        public uint DownTicks;
        public uint UnchangedTicks;
        public uint TotalTicks;
        public int Status;
        public float OpenInterest;
    }

    
    /// <summary>
    /// Unlike SBarEx2, volumes and OpenInterest are ulong and there are no unchanged-volume or
    /// unchanged-tick fields, which gives 88 bytes in all.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=1)]
    public struct SBarEx4
    {
        public long Ticks;
        public double Open;
        public double High;
        public double Low;
        public double Close;
        public ulong UpVolume;
        public ulong DownVolume;
        public ulong TotalVolume;
        public uint UpTicks;
        public uint DownTicks;
        public uint TotalTicks;
        public int Status;
        public ulong OpenInterest;
    }

    
    public enum PriceScaleCodes
    {
        BASECODE_A = 97,
        BASECODE_B = 98,
        BASECODE_C = 99,
        BASECODE_D = 100,
        BASECODE_E = 101,
        BASECODE_F = 102,
        BASECODE_G = 103,
        BASECODE_H = 104,
        BASECODE_I = 105,
        BASECODE_J = 106,
        BASECODE_K = 107,
        BASECODE_L = 108,
        BASECODE_M = 109,
        BASECODE_N = 110,
        BASECODE_O = 111,
        BASECODE_P = 112,
        BASECODE_Q = 113,
        BASECODE_R = 114,
        BASECODE_S = 115,
        BASECODE_T = 116,
        BASECODE_U = 117,
        BASECODE_V = 118,
        BASECODE_W = 119,
        BASECODE_X = 120,
        BASECODE_Y = 121,
        BASECODE_Z = 123,
        BASECODE_ZZ = 124,
    }

    
    /// <summary>
    /// The floats TotalVolume and OpenInterest come right after 8-byte values. Pack=1 stops padding
    /// after each of them and keeps the struct at 80 bytes.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=1)]
    public struct SStatusLine
    {
        public int Date;
        public int Time;
        public double Open;
        public double High;
        public double Low;
        public double Close;
        public double Last;
        public float TotalVolume;
        public double Ask;
        public double Bid;
        public double Prev;
        public float OpenInterest;
    }

    /// <summary>
    /// Each member is one distinct bit, so members can be combined with bitwise OR. For example,
    /// DATE | TIME | LAST gives 1 + 2 + 2048 = 2051.
    /// </summary>
    [System.Flags]
    public enum StatusLineFields
    {
        TS_STATUS_LINE_DATE = 1,
        TS_STATUS_LINE_TIME = 2,
        TS_STATUS_LINE_OPEN = 4,
        TS_STATUS_LINE_HIGH = 8,
        TS_STATUS_LINE_LOW = 16,
        TS_STATUS_LINE_CLOSE = 32,
        TS_STATUS_LINE_TOTAL_VOLUME = 64,
        TS_STATUS_LINE_ASK = 128,
        TS_STATUS_LINE_BID = 256,
        TS_STATUS_LINE_PREV = 512,
        TS_STATUS_LINE_OPEN_INTEREST = 1024,
        TS_STATUS_LINE_LAST = 2048,
        TS_STATUS_LINE_ASK_SIZE = 4096,
        TS_STATUS_LINE_BID_SIZE = 8192,
        TS_STATUS_LINE_LOW_52_WEEK = 16384,
        TS_STATUS_LINE_HIGH_52_WEEK = 32768,
        TS_STATUS_LINE_CHANGE = 65536,
        TS_STATUS_LINE_PERCENT_CHANGE = 131072,
        TS_STATUS_LINE_LAST_SIZE = 262144,
        TS_STATUS_LINE_TIMESTAMP = 524288,
        /// <summary>
        /// This is bit 28; bits 20 through 27 have no member.
        /// </summary>
        TS_STATUS_LINE_DIRECTON = 268435456,
    }

    /// <summary>
    /// Because eRM_History is 0, default(RequestMode) is eRM_History.
    /// </summary>
    public enum RequestMode
    {
        eRM_History = 0,
        eRM_RealTime = 1,
    }

    /// <summary>
    /// Numbering starts at 1, so default(Resolution), which is 0, matches no member.
    /// </summary>
    public enum Resolution
    {
        eR_TICK = 1,
        eR_MINUTE = 2,
        eR_HOUR = 3,
        eR_DAY = 4,
        eR_WEEK = 5,
        eR_MONTH = 6,
        eR_YEAR = 7,
        eR_VALUE = 8,
        eR_SECOND = 9,
        eR_QUARTER = 10,
        eR_POINTS = 11,
    }

    /// <summary>
    /// The values skip 5, 13 and 15 to 19, so they do not form a dense index range.
    /// </summary>
    public enum SymbolCategory
    {
        eSC_FUTURE = 0,
        eSC_FUTUREOPTION = 1,
        eSC_STOCK = 2,
        eSC_STOCKOPTION = 3,
        eSC_INDEX = 4,
        eSC_MUTUALFUND = 6,
        eSC_MONEYMKTFUND = 7,
        eSC_INDEXOPTION = 8,
        eSC_CASH = 9,
        eSC_BOND = 10,
        eSC_SPREAD = 11,
        eSC_FOREX = 12,
        eSC_COMPOSITE = 14,
        eSC_CRYPTO = 20,
    }
#pragma warning restore 1591
}
