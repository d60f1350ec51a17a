/*
 * Holds identifier strings as constants. Some keep their braces and some don't, so each must be
 * used in exactly the form it has.
 */
namespace IxteTo.GuidsDefinitions {
    public static class GUIDS {
        public const string CLSID_SLServerModule = "{89d63b78-9048-449e-80a9-f2a8f72463e0}";
        public const string UUID_IStudyServerHost = "e8cd0389-59d2-4ea7-a56a-2e1b59ca987c";
		public const string CLSID_CStudyServerHost = "53453f1a-ab37-4fcc-bb26-73b5da9d0cc2";
		public const string CLSID_SLEditorMonikerModule = "{c2956458-46d6-4ee1-b813-461fbf27498a}";
	}
}
