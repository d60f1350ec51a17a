/*
 * Opens optimization results either from a file or from an in-memory results helper, returning an
 * IORData or null. The file overload picks a reader by extension and sends .mcreport files through
 * the helper overload. Both overloads dispose a partly built result before returning null.
 */
using System;
using OptimizeManager.interop;

namespace ORV.OResultData
{
    internal static class Factory
    {
        public static IORData createORData(string file_name, out bool isError, out string error)
        {
            // Starts as an error, so an unsupported extension returns null with "Not Implemented".
            isError = true;
            error = "Not Implemented";
            IORData result = null;
            try
            {
                string ext = System.IO.Path.GetExtension(file_name).ToLowerInvariant().Trim();

                switch (ext)
                {
                    case ".ors":
                    case ".tmp":
                        result = new OResultDataFileORS(file_name, out isError, out error);
                        break;
                    // The report is first loaded into a container, then wrapped in file mode.
                    case ".mcreport":
                        IOptimizationResultsHelper report_container = new CClassicReportContainer();
                        ((IReportContainer)report_container).LoadMCReport(file_name);
                        result = createORData(ref report_container, true, out isError, out error);
                        break;
                }

            }
            catch (Exception)
            {
            }

            // Exceptions above are swallowed, and whatever isError holds at that point decides
            // whether the result is kept.
            if (isError)
            {
                result?.Dispose();
                result = null;
            }

            return result;
        }

        public static IORData createORData(ref IOptimizationResultsHelper strategy_results, bool isFileMode, out bool isError, out string error)
        {
            var result = new OResultDataSOR(ref strategy_results, isFileMode, out isError, out error);
            if (isError)
            {
                result.Dispose();
                return null;
            }
            return result;
        }
    }
}
