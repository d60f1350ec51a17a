/*
 * Declares the dual COM interface, under the shared interface GUID, through which COM clients
 * export named studies to a file and import studies from one.
 */
using System;
using System.Runtime.InteropServices;

using IxteTo;
using IxteTo.GuidsDefinitions;

namespace StudyImportExportNET
{
    /// <summary>
    /// Interface of <c cref="T:StudyImportExportNET.StudyImportExport">StudyImportExport</c> C# object.
    /// </summary>
    [ComVisible(true)]
    [Guid(GUIDS.UUID_DEFINE_IStudyImportExport)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IStudyImportExport
    {
		/// <summary>
		/// The second argument must carry a string array of study names.
		/// </summary>
		void ExportStudies(string FileName, object _vtStudies2Export);
		void ImportStudies(string studyFilePath, bool bCompileOnImport, bool bReplaceOnConflict);
    }
}
