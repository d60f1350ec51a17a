using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace OptimizeManager.interop
{
  [ComImport, Guid("9162BBA8-0B5A-4293-93BD-89AE30BBF143")]
  // A plain COM declaration (no TypeIdentifier), so that the report viewer (ORV) can use this one copy.
  public interface IOptimizableSignalContainer
  {
    /// <summary>
    /// SignalCount is signed while indexes are unsigned; convert before indexing.
    /// </summary>
    Int32 SignalCount { [DispId(1)]get; }

    [IndexerName("SignalName")]
    String this[[In] UInt32 index]{ [DispId(2)][return: MarshalAs(UnmanagedType.BStr)]get; }
    
    /// <summary>
    /// Returns the input container for the signal at the given index.
    /// </summary>
    [DispId(3)]
    [SpecialName]
    [return: MarshalAs(UnmanagedType.Interface)]
    IOptimazableInputContainer get_SignalInputs([In] UInt32 index);
  }
}
