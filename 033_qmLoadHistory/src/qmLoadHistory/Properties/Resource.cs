/*
 * Serves the program's localised strings through one lazily created ResourceManager. Each property
 * looks up the key of its own name, so a key renamed in the resource file makes its property
 * return null.
 */
namespace qmLoadHistory.Properties
{
    /// <summary>
    /// The program's strings, read from Resource.resx.
    /// </summary>
    internal class Resource
    {
        /// <summary>
        /// Stays null until ResourceManager is first read and is then kept for the life of the
        /// process.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;

        /// <summary>
        /// The base name must match the embedded resource's full name, or every lookup fails with a
        /// MissingManifestResourceException.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("qmLoadHistory.Properties.Resource", typeof(Resource).Assembly);
                return resourceMan;
            }
        }

        /// <summary>
        /// The string is looked up on each read, for the current UI culture, with fallback to the
        /// neutral resources, so a culture change takes effect on the next read.
        /// </summary>
        internal static string Backup { get { return ResourceManager.GetString("Backup"); } }
        internal static string ErrorMsgAppLaunched { get { return ResourceManager.GetString("ErrorMsgAppLaunched"); } }
        internal static string MCString_Scheduler { get { return ResourceManager.GetString("MCString_Scheduler"); } }
        internal static string MCString_TaskFinished { get { return ResourceManager.GetString("MCString_TaskFinished"); } }
        internal static string RepString_AppRunned { get { return ResourceManager.GetString("RepString_AppRunned"); } }
        internal static string RepString_CanNotWork { get { return ResourceManager.GetString("RepString_CanNotWork"); } }
        internal static string RepString_CantLoadSymbol { get { return ResourceManager.GetString("RepString_CantLoadSymbol"); } }
        internal static string RepString_InstrumentsList { get { return ResourceManager.GetString("RepString_InstrumentsList"); } }
        internal static string RepString_NextRun { get { return ResourceManager.GetString("RepString_NextRun"); } }
        internal static string RepString_NotAutorized { get { return ResourceManager.GetString("RepString_NotAutorized"); } }
        internal static string RepString_NotSupportFeature { get { return ResourceManager.GetString("RepString_NotSupportFeature"); } }
        internal static string RepString_TaskFinished { get { return ResourceManager.GetString("RepString_TaskFinished"); } }
        internal static string RepString_TaskStartedAt { get { return ResourceManager.GetString("RepString_TaskStartedAt"); } }
        internal static string ResExportFailed { get { return ResourceManager.GetString("ResExportFailed"); } }
        internal static string ResTaskNotFound { get { return ResourceManager.GetString("ResTaskNotFound"); } }
        internal static string Restore { get { return ResourceManager.GetString("Restore"); } }
    }
}
