/*
 * Hands out the classic, walk-forward and MO optimizer objects as raw IUnknown references. It lets
 * the signal container be read or replaced, and reports the maximum offspring number and a
 * forecast flag.
 */
using System;
using System.Runtime.InteropServices;

namespace OptimizeManager.interop
{
	[ComImport, Guid("6C84E9B1-41D7-4E3B-9AA8-7C923E52CCD8")]
	[TypeIdentifier]
	public interface IOptimizeManager
	{
		Object ClassicOptimizer { [DispId(3)][return: MarshalAs(UnmanagedType.IUnknown)]get; }

		Object WFOptimizer { [DispId(4)][return: MarshalAs(UnmanagedType.IUnknown)]get; }

		/// <summary>
		/// The setter also takes an IUnknown, so any COM object can be passed here.
		/// </summary>
		Object SignalContainerOpt { [DispId(7)][return: MarshalAs(UnmanagedType.IUnknown)]get; [DispId(7)][param: MarshalAs(UnmanagedType.IUnknown)][param: In]set; }
		
		Object MOOptimizer { [DispId(9)][return: MarshalAs(UnmanagedType.IUnknown)]get; }

		UInt32 MaxOffspringNumber { [DispId(15)]get; }

		Boolean ForecastObject { [DispId(18)]get; [DispId(18)][param: In]set; }
	}
}
