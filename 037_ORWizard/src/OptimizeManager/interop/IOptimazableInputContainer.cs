/*
 * Exposes inputs by position: count, name, value type, the optimizable flag, a current value, and
 * start, stop and step strings read and written as one triple. Several accessors are SpecialName
 * get_ and set_ methods that share a DispId. This is how a COM indexed property is declared when
 * C# allows only one indexer. Values cross as BSTR strings or 32-bit ints.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace OptimizeManager.interop
{
  [ComImport, Guid("2B4E2D73-EF8E-44E4-8A93-E98E7DC94A34")]
  // A plain COM declaration (no TypeIdentifier), so that the report viewer (ORV) can use this one copy.
  public interface IOptimazableInputContainer
  {
    /// <summary>
    /// IndexerName makes the COM-facing name of this indexer IsSupportOptimization rather than
    /// Item. It returns an int flag for the input at the given position.
    /// </summary>
    [IndexerName("IsSupportOptimization")]
    int this[[In] UInt32 index]{ [DispId(1)]get; }

    /// <summary>
    /// The three values come back as separate BSTRs. PutInputValues sends the same triple back.
    /// </summary>
    [DispId(2)]
    void GetInputValues([In] UInt32 index,
      [Out, MarshalAs(UnmanagedType.BStr)]out String start,
      [Out, MarshalAs(UnmanagedType.BStr)]out String stop,
      [Out, MarshalAs(UnmanagedType.BStr)]out String step);

    [DispId(3)]
    void PutInputValues([In] UInt32 index,
      [In, MarshalAs(UnmanagedType.BStr)]String start,
      [In, MarshalAs(UnmanagedType.BStr)]String stop,
      [In, MarshalAs(UnmanagedType.BStr)]String step);

    [DispId(5)]
    [return: MarshalAs(UnmanagedType.I4)]
    [SpecialName]
    Int32 get_InputValueType([In]UInt32 ulPos);

    [DispId(6)]
    [return: MarshalAs(UnmanagedType.I4)]
    [SpecialName]
    Int32 get_IsInputOptimizable([In]UInt32 index);

    /// <summary>
    /// Shares DispId 6 with get_IsInputOptimizable, so the two act as one property get and put. The
    /// flag goes as a 4-byte int.
    /// </summary>
    [DispId(6)][SpecialName]
    void set_IsInputOptimizable([In]UInt32 index, [In, MarshalAs(UnmanagedType.I4)]Int32 flag);

    /// <summary>
    /// For this interface the setter comes before the getter. Calls bind by slot order, so swapping
    /// these two declarations would call the wrong native method.
    /// </summary>
    [DispId(7)]
    [SpecialName]
    void set_LocalCurrentValue([In]UInt32 ulPos,[In, MarshalAs(UnmanagedType.BStr)]String pVal);
    
    [DispId(7)]
    [SpecialName]
    [return: MarshalAs(UnmanagedType.BStr)]
    String get_LocalCurrentValue([In] UInt32 ulPos);

    UInt32 InputCount { [DispId(8)]get; }

    [DispId(9)]
    [SpecialName]
    [return: MarshalAs(UnmanagedType.BStr)]
    String get_InputName([In] UInt32 ulPos);
  }
}
