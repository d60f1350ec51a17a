/*
 * Picks which GA type is current and returns that type's property object as a raw IUnknown, which
 * the caller must query for a specific interface. Both Boolean calls also return error text
 * through a BStr out parameter.
 */
using System;
using System.Runtime.InteropServices;

namespace OptimizeManager.interop
{
  [ComImport, Guid("AC72F29E-523F-4A3C-9703-E49BDB33B46E")]
  [TypeIdentifier]
  public interface IGAOptAlgorithmPropertiesSelector
  {
    EGAAlorithmType CurrentAlgorithm { [DispId(1)]get; [DispId(1)][param: In]set; }

    [DispId(2)]
    [return: MarshalAs(UnmanagedType.IUnknown)]
    Object GetAlgorithmProperties([In] EGAAlorithmType _aType);
    
    [DispId(3)]
    Boolean FlushAndVerifyParams([Out, MarshalAs(UnmanagedType.BStr)] out String err_msg);

    [DispId(4)]
    Boolean CalculateOptimalParams([Out, MarshalAs(UnmanagedType.BStr)] out String err_msg);

    Boolean IsCustomParams { [DispId(5)]get; [DispId(5)][param: In]set; }

  }
}
