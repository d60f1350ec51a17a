/*
 * Declares managed COM interop views of four native interfaces for installing, removing, querying
 * and enumerating assemblies in a shared cache, plus a standalone IOutputSubscriber contract. The
 * cache types link through out parameters: CreateAssemblyCacheItem yields an IAssemblyCacheItem
 * that creates streams and then commits or aborts, and GetNextAssembly yields IAssemblyName
 * objects whose properties, names and versions are read back. Nothing is implemented here; each
 * call goes to the native object.
 */
using System;
using System.Windows.Forms;
using System.Text;

/// <summary>
/// Callers pick a Subscribe overload by the argument's static type: a FocusChangeHandler,
/// ScriptSource or bool binds to its own overload, and anything else falls to Subscribe(object).
/// </summary>
interface IOutputSubscriber
{
	void Subscribe(FocusChangeHandler handler);
	void Unsubscribe(FocusChangeHandler handler);
	void Subscribe(ScriptSource source);
	void Unsubscribe(ScriptSource source);
	void Subscribe(object item);
	void Subscribe(bool value);
}

namespace PowerLanguage.Editor.GAC
{
	/// <summary>
	/// With ComImport and InterfaceIsIUnknown, methods are called by position in the native method
	/// table after the IUnknown slots, so reordering the declarations below sends calls to the
	/// wrong native method.
	/// </summary>
	[System.Runtime.InteropServices.ComImport]
	[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
	[System.Runtime.InteropServices.Guid("e707dcde-d1cd-11d2-bab9-00c04f8eceae")]
	interface IAssemblyCache
	{
		/// <summary>
		/// PreserveSig hands back the native HRESULT as this Int32 instead of throwing, so callers
		/// must test it; negative values mean failure. The same holds for every PreserveSig method
		/// here.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
		Int32 UninstallAssembly(uint dwFlags,
						[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)]
				String pszAssemblyName,
						[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray, SizeConst = 0)]
				global::AssemblyReference[] pRefData,
						out UInt32 pulDisposition);

		/// <summary>
		/// pAsmInfo is passed by ref, so fields the caller sets travel in and the native side fills
		/// the struct in place.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
		Int32 QueryAssemblyInfo(uint dwFlags, [System.Runtime.InteropServices.MarshalAs
							  (System.Runtime.InteropServices.UnmanagedType.LPWStr)] String
							  pszAssemblyName, ref global::AssemblyInfo pAsmInfo);

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
		Int32 CreateAssemblyCacheItem(uint dwFlags, IntPtr pvReserved,
								out IAssemblyCacheItem ppAsmItem,
								[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)]
								String pszAssemblyName);

		/// <summary>
		/// No managed interface is declared for the scavenger, so it comes back as a bare IUnknown
		/// object the caller must query itself.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
		Int32 CreateAssemblyScavenger(
								[System.Runtime.InteropServices.MarshalAs
							  (System.Runtime.InteropServices.UnmanagedType.IUnknown)]
								out Object ppAsmScavenger);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
		Int32 InstallAssembly(uint dwFlags,
						[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)]
				String pszManifestFilePath,
						[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray, SizeConst = 0)]
				global::AssemblyReference[] pRefData);
	}

	/// <summary>
	/// These methods lack PreserveSig, so interop turns a failing HRESULT into an exception, and
	/// success codes are not visible to the caller.
	/// </summary>
	[System.Runtime.InteropServices.ComImport]
	[System.Runtime.InteropServices.Guid("9E3AAEB4-D1CD-11D2-BAB9-00C04F8ECEAE")]
	[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
		interface IAssemblyCacheItem
	{
		/// <summary>
		/// puliMaxSize is in/out: the caller's value is sent, and whatever the native side writes
		/// replaces it.
		/// </summary>
		void CreateStream([System.Runtime.InteropServices.In]
					uint dwFlags,
					[System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs
								(System.Runtime.InteropServices.UnmanagedType.LPWStr)]
					string pszStreamName,
					[System.Runtime.InteropServices.In]
					uint dwFormat,
					[System.Runtime.InteropServices.In]
					uint dwFormatFlags,
					out System.Runtime.InteropServices.UCOMIStream ppIStream,
					[System.Runtime.InteropServices.In][System.Runtime.InteropServices.Out]
					ref Int64 puliMaxSize);

		void Commit(
					   [System.Runtime.InteropServices.In]
			  uint dwFlags,
					   [System.Runtime.InteropServices.Out]
			  out Int64 pulDisposition);

		void AbortItem();
	}
	[System.Runtime.InteropServices.ComImport]
	[System.Runtime.InteropServices.Guid("21b8916c-f28e-11d2-a473-00c04f8ef448")]
	[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
		interface IAssemblyEnum
	{
		/// <summary>
		/// Loops should stop on the returned HRESULT rather than on ppName alone, since that code
		/// reports whether a name was produced.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
		Int32 GetNextAssembly(IntPtr pvReserved, out IAssemblyName ppName, uint dwFlags);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
		Int32 Reset();
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
		Int32 Clone(out IAssemblyEnum ppEnum);
	}
	[System.Runtime.InteropServices.ComImport]
	[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
	[System.Runtime.InteropServices.Guid("CD193BC0-B4BC-11d2-9833-00C04FC31D2E")]
	interface IAssemblyName
	{
		/// <summary>
		/// Properties move as raw memory: pvProperty points to a buffer, and GetProperty's
		/// pcbProperty carries that buffer's size in and the native side's count back out.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
		Int32 SetProperty(global::AssemblyNameProperty PropertyId, IntPtr pvProperty, uint cbProperty);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
		Int32 GetProperty(global::AssemblyNameProperty PropertyId, IntPtr pvProperty, ref uint pcbProperty);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
		Int32 Finalize();
		/// <summary>
		/// The marshaller sizes the native buffer from the StringBuilder's capacity, so that
		/// capacity should cover the count passed in pccDisplayName.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
		Int32 GetDisplayName([System.Runtime.InteropServices.Out]
						  [System.Runtime.InteropServices.MarshalAs
						  (System.Runtime.InteropServices.UnmanagedType.LPWStr)]
						  StringBuilder szDisplayName, ref uint pccDisplayName, global::DisplayNameFlags dwDisplayFlags);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
		Int32 BindToObject(ref Guid refIID,
						   [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)]
						   Object pUnkSink,
						   [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)]
						   Object pUnkContext,
						   [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)]
						   String szCodeBase, Int64 llFlags, IntPtr pvReserved, uint cbReserved, out IntPtr ppv);
		/// <summary>
		/// Here the count comes before the buffer, the reverse of GetDisplayName's order.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
		Int32 GetName(ref uint lpcwBuffer, [System.Runtime.InteropServices.Out]
											  [System.Runtime.InteropServices.MarshalAs
						 (System.Runtime.InteropServices.UnmanagedType.LPWStr)] StringBuilder pwzName);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
		Int32 GetVersion(out uint pdwVersionHi, out uint pdwVersionLow);

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
		Int32 IsEqual(IAssemblyName pName, global::CompareFlags dwCmpFlags);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
		Int32 Clone(out IAssemblyName pName);
	}
}
