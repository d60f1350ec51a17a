/*
 * Exposes MO settings as dual COM properties: From, To and Step values for the number of runs and
 * for the out-of-sample percentage, plus a robustness string, interval type, anchoring and a
 * forecast flag.
 */
using System;
using System.Runtime.InteropServices;

namespace OptimizeManager.interop
{
	[ComImport, Guid("FFA68595-F7D6-4E75-B367-A8FE098F3315")]
	[TypeIdentifier]
	public interface IMOOptimizer
	{
		/// <summary>
		/// Each getter and setter share one DispId, the way COM pairs a property get and put.
		/// </summary>
		UInt32 NumOfRunsFrom		{ [DispId(1)]get; [DispId(1)]					[param: In]set; }
		UInt32 NumOfRunsTo			{ [DispId(2)]get; [DispId(2)]					[param: In]set; }
		UInt32 NumOfRunsStep		{ [DispId(3)]get; [DispId(3)]					[param: In]set; }
		UInt32 OSSPercentFrom		{ [DispId(4)]get; [DispId(4)]					[param: In]set; }
		UInt32 OSSPercentTo			{ [DispId(5)]get; [DispId(5)]					[param: In]set; }
		UInt32 OSSPercentStep		{ [DispId(6)]get; [DispId(6)]					[param: In]set; }

		/// <summary>
		/// The string is marshalled as a BSTR in both directions.
		/// </summary>
		String RobustnessSettings	{ [DispId(7)][return: MarshalAs(UnmanagedType.BStr)]get; 	[DispId(7)][param: In][param: MarshalAs(UnmanagedType.BStr)]set; }

		EWFIntervalType IntervalType	{ [DispId(8)]get; [DispId(8)]				[param: In]set; }
		Boolean Anchored			{ [DispId(9)]get; [DispId(9)]					[param: In]set; }

		Boolean NeedForecast { [DispId(10)]get; [DispId(10)]					[param: In]set; }
	}
}
