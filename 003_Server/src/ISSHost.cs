/*
 * Declares a COM interface with one read-only property, PortName, which is returned from the host
 * object as a BSTR.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[
  ComImportAttribute,
  GuidAttribute("E8CD0389-59D2-4EA7-A56A-2E1B59CA987C")
]
public interface ISSHost
{
  [
    DispId(0x00000001)
  ]
  string PortName
  {
    [return: MarshalAs(UnmanagedType.BStr)]
    [
      MethodImpl(MethodImplOptions.InternalCall)
    ]
    get;
  }
}
