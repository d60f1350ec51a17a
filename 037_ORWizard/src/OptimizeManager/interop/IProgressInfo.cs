/*
 * Reports progress as total and current case counts. Elapsed time, estimated time, current value
 * and best input indexes each come back as a VARIANT, so their .NET type depends on what the
 * server stores in it.
 */
using System;
using System.Runtime.InteropServices;

namespace OptimizeManager.interop
{
	[ComImport, Guid("9AEE7CA9-0F7F-4961-BFAC-90FCA27234C5")]
	[TypeIdentifier]
	public interface IProgressInfo
	{
		UInt64 TotalCaseCount { [DispId(1)]get; }
		UInt64 CurrentCase { [DispId(2)]get; }

		Object ElapsedTime { [DispId(3)][return: MarshalAs(UnmanagedType.Struct)]get; }

		Object EstimatedTime { [DispId(4)][return: MarshalAs(UnmanagedType.Struct)]get; }

		Object CurrentValue { [DispId(5)][return: MarshalAs(UnmanagedType.Struct)]get; }

		Object BestInputIndexes { [DispId(7)][return: MarshalAs(UnmanagedType.Struct)]get; }
	}
}
