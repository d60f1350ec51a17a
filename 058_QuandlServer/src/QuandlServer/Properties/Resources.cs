/*
 * Constant English texts for the progress window; the ones with placeholders are format strings
 * whose {0} is the current count and {1} the total, so ProgressStep formatted with 2 and 3 gives
 * "Step 2 of 3".
 */
namespace QuandlServer.Properties
{
    /// <summary>The texts of the download progress window (no resource file of the part survived).</summary>
    internal static class Resources
    {
        internal static string ProgressStep { get { return "Step {0} of {1}"; } }
        internal static string ProgressStartDownload { get { return "Downloading..."; } }
        internal static string ProgressDownload { get { return "Downloaded {0} of {1} MB"; } }
        internal static string ProgressUnpacking { get { return "Unpacking..."; } }
        internal static string ProgressStartReading { get { return "Reading..."; } }
        internal static string ProgressReading { get { return "Read {0} of {1} lines"; } }
        internal static string ProgressTitle { get { return "Loading symbol lists"; } }
    }
}
