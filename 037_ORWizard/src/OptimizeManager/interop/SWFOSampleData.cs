/*
 * Declares a value type whose layout mirrors an in-sample and out-of-sample window record used
 * through COM. Sequential layout with Pack 8 puts the fields in declaration order, so reordering,
 * adding or retyping a field changes the layout the other side reads. Each date field is an object
 * that is marshalled as a VARIANT.
 */
#pragma warning disable 1591

using System;
using System.Runtime.InteropServices;


namespace OptimizeManager.interop {
    // Struct OptimizeManager.interop.SWFOSampleData
    [Guid("756CEAEC-C8EE-42B8-B80B-C8EB2DD2DBC3")]
    [StructLayout(LayoutKind.Sequential, Pack=8), TypeIdentifier("22DBE5B5-1882-472E-A8F7-535998528970", "OptimizeManager.interop.SWFOSampleData")]
    public struct SWFOSampleData {
        // Fields
        [MarshalAs(UnmanagedType.Struct)]
        public object m_start_IS_date;
        [MarshalAs(UnmanagedType.Struct)]
        public object m_end_IS_date;
        [MarshalAs(UnmanagedType.Struct)]
        public object m_start_OOS_date;
        [MarshalAs(UnmanagedType.Struct)]
        public object m_end_OOS_date;
        /// <summary>
        /// This field is an int rather than a bool, so it keeps a fixed four-byte slot in the
        /// layout.
        /// </summary>
        public int m_isCorrect;
        public double m_oos_div_is;
        public uint m_is_length;
        public uint m_oos_length;
        public uint m_is_Begin;
        public uint m_is_End;
        public uint m_oos_Begin;
        public uint m_oos_End;
    }
}
