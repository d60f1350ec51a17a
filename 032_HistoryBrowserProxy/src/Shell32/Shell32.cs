/*
 * Hand-declared COM interfaces for Shell folder objects, marked TypeIdentifier so they count as
 * equivalent to the same interfaces from other interop assemblies. A Folder exposes its contents
 * through Items, which can be enumerated with foreach, and CopyHere copies an item into the
 * folder. The DispId values identify each member to the COM object and must not change.
 */
namespace Shell32 
{
    using global::Shell32;
    using System;
    using System.Collections;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using VariantType = global::System.Runtime.InteropServices.VarEnum;

    #region COM classes resolved by the interop

    [ComImport, Guid("BBCBDE60-C3FF-11CE-8350-444553540000"), DefaultMember("Title"), TypeIdentifier()]
    public interface Folder
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(1610743812)]
        FolderItems Items();

        [DispId(1610743816)]
        void CopyHere([In][MarshalAs(UnmanagedType.Struct)] object vItem, [In, Optional][MarshalAs(UnmanagedType.Struct)] object vOptions);
    }

    [ComImport, Guid("FAC32C80-CBE4-11CE-8350-444553540000"), DefaultMember("Name"), TypeIdentifier()]
    public interface FolderItem
    {
        string Name { [DispId(0)][return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0)][param: In, MarshalAs(UnmanagedType.BStr)] set; }
        string Path { [DispId(1610743812)][return: MarshalAs(UnmanagedType.BStr)] get; }
        /// <summary>
        /// The folder comes back as an untyped IDispatch object, so callers have to cast it before
        /// use.
        /// </summary>
        object GetFolder { [DispId(1610743814)][return: MarshalAs(UnmanagedType.IDispatch)] get; }
        bool IsFolder { [DispId(1610743816)] get; }
    }

    [ComImport, Guid("744129E0-CBE5-11CE-8350-444553540000"), TypeIdentifier()]
    public interface FolderItems : IEnumerable
    {
        /// <summary>
        /// DispId -4 is the standard enumerator member. The custom marshaler turns the COM
        /// enumerator it returns into an IEnumerator, and the new GetEnumerator hides the one from
        /// IEnumerable, so foreach goes through this member.
        /// </summary>
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
    }
    #endregion
}
