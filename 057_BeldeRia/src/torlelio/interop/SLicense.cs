#pragma warning disable 1591

namespace torlelio.interop
{
    using System.Runtime.InteropServices;
    using System.Security;
    
    /// <summary>
    /// Pack=1 means field order and sizes must match the native struct exactly.
    /// </summary>
    [TypeIdentifierAttribute("836129A2-C812-4725-851E-4C3DA42A2468", "torlelio.interop.SLicense")]
    [GuidAttribute("914E5761-73AA-4719-8DFE-7A5C8A4EB845")]
    [StructLayoutAttribute(LayoutKind.Sequential, Pack=1)]
    public struct SLicense
    {
        
        // 
        // Field declarations :
        // Field : Qty
        // Field : IsTrial
        // Field : IsExpired
        // Field : IsLifeTime
        // Field : WillContinue
        // Field : Code
        // Field : PurchaseId
        // Field : Description
        // Field : CreationDate
        // Field : ExpirationDate
        // Field : TrialExpirationDate
        // 
        public int Qty;
        /// <summary>
        /// These flags are 4-byte ints rather than bool; test them against zero.
        /// </summary>
        public int IsTrial;
        public int IsExpired;
        public int IsLifeTime;
        public int WillContinue;
        [MarshalAsAttribute(UnmanagedType.BStr)]
        public string Code;
        [MarshalAsAttribute(UnmanagedType.BStr)]
        public string PurchaseId;
        [MarshalAsAttribute(UnmanagedType.BStr)]
        public string Description;
        /// <summary>
        /// The dates are 8-byte integers; with Pack=1 they follow the three BSTR fields directly,
        /// with no padding.
        /// </summary>
        public long CreationDate;
        public long ExpirationDate;
        public long TrialExpirationDate;
    }
}
#pragma warning restore 1591
