/*
 * Selects the optimization criterion by index together with a less or greater direction, and lists
 * criterion names by index. It also holds the limit settings, the criterion category and the CFF
 * script string, which VerifyCFF can check.
 */
using System;
using System.Runtime.InteropServices;

namespace OptimizeManager.interop
{
  [ComImport, Guid("5525700E-E1AD-4838-AB6E-9C3A1956DCF2")]
  [TypeIdentifier]
  public interface IOptCriteries
  {
    /// <summary>
    /// Returns the current index and writes the direction to the out parameter.
    /// SetCurrentOptCriterion takes the same pair back in.
    /// </summary>
    [DispId(1)]
    UInt32 GetCurrentOptCriterion(out ECriterionFunctorType _ctype);
    [DispId(2)]
    void SetCurrentOptCriterion([In] UInt32 _idx, [In] ECriterionFunctorType _ctype);

    UInt32 CriteriaCount		{ [DispId(3)]get; }

    [DispId(4)][return: MarshalAs(UnmanagedType.BStr)]
    String GetCriterionName([In] UInt32 _idx);

    Int32 Limits			{ [DispId(5)]get; [DispId(5)]                   [param: In]set; }
    Boolean IsUseLimits			{ [DispId(6)]get; [DispId(6)]                   [param: In]set; }
    ECriterionCategory CriteriaCategory	{ [DispId(7)]get; [DispId(7)]                   [param: In]set; }
    String CFF				{ [DispId(8)][return: MarshalAs(UnmanagedType.BStr)]get; [DispId(8)][param: In][param: MarshalAs(UnmanagedType.BStr)]set; }

    /// <summary>
    /// The script goes in as a BSTR, and error text comes back through a BSTR out parameter next to
    /// the Boolean result.
    /// </summary>
    [DispId(9)]
    Boolean VerifyCFF([In, MarshalAs(UnmanagedType.BStr)]String _script, [MarshalAs(UnmanagedType.BStr)]out String _err_text);
  }
}
