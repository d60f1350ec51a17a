namespace IxteTo.GuidsDefinitions
{
    /// <summary>
    /// Static class that defines all global GUIDs (UUIDs and LIBIDs) used on .NET objects.
    /// </summary>
    public static class GUIDS
    {
		// IStudyImportExport GUID
		public const string UUID_DEFINE_IStudyImportExport		= "5f558d55-cbd9-460c-a5ff-0f5f565c8d7b";

        // The LIBID of .NET COM object.
		public const string LIBID_DEFINE_CStudyImportExportCom	= "{90e5c068-9272-4bed-ae08-9f75975149cf}";

        // The CLSID of .Net COM object.
		public const string CLSID_DEFINE_CStudyImportExport	    = "0e29f02c-f040-4542-a0da-93fc25d4c57d";
    }
}
