/*
 * Imports a COM interface by GUID exposing one untyped current-currency property.
 */
using System;
using System.Runtime.InteropServices;
namespace CurrencyConverter.interop
{
	[Guid("B4EDF0BA-1B26-47A8-BF81-33F695A0C6C6"), ComImport]
	public interface ICCServer
	{
		object CurrentCurrency
		{
			// UnmanagedType.Struct marshals the object as a VARIANT each way.
			[param: In]
			[param: MarshalAs(UnmanagedType.Struct)]
			[DispId(5)]
			set;
			[return: MarshalAs(UnmanagedType.Struct)]
			[DispId(5)]
			get;
		}
	}
}
