/*
 * String constants for COM class and interface identifiers, plus one module name. Being const,
 * their values are copied into any assembly that references them at build time.
 */
namespace IxteTo.GuidsDefinitions
{
    public static class GUIDS
    {
        /// <summary>
        /// Only this identifier is wrapped in braces; the others are bare GUID text, so the two
        /// forms differ when compared as strings.
        /// </summary>
        public const string CLSID_DEFINE_COptReportModule = "{fd68d94f-26c1-48d1-9a6a-d4fe767ff02e}";
        public const string NAME_DEFINE_COptReportModule = "MCOptReport";
        public const string CLSID_DEFINE_CComOptReport = "c77b97da-d1c4-4a41-b73a-0a0101ccce60";
        public const string CLSID_DEFINE_CComWFOReport = "78d8d84d-7047-4d48-b91f-198213ea098c";
        /// <summary>
        /// Same GUID as the Guid attribute on the IOptimizationResultsHelper COM interface.
        /// </summary>
        public const string UUID_DEFINE_IOptimizationResultsHelper = "d5ae7333-aaf5-4fc6-8228-7bd4b0f5a41c";
        public const string UUID_DEFINE_IOptimizationReport = "bb48073b-00e7-46d3-bd2f-7596e42d7b19";
        public const string UUID_DEFINE_IWFOResultsHelper = "c0de7170-7e6e-4df4-8a9a-0825d001b6e8";
        public const string UUID_DEFINE_IWFOSampleResult = "4bb991ea-caa0-4e81-95ea-3409d9aabd8f";
        public const string COptimizationReportCLSID = "6cb592e2-137c-4b32-af9f-ed4fa8f2de4e";
        public const string CWFOReportCLSID = "bdc4ffa8-f44a-4414-b0ed-6e63618a4c16";
        public const string CMatrixWFOReport = "b630e4e2-bde7-4ca7-a54c-68b85dca68df";
    }
}
