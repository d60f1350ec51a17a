#pragma warning disable 1591


namespace IxteTo.GuidsDefinitions
{
    public static class GUIDS
    {

        /// <summary>
        /// This value is wrapped in braces, while most constants below are bare digits. Guid.Parse
        /// accepts both forms, but a plain string comparison between the two forms fails. The same
        /// digits, without braces and in uppercase, are the TypeIdentifier scope on SWFOSampleData.
        /// </summary>
        public const string CLSID_DEFINE_COptManagerModule = "{22dbe5b5-1882-472e-a8f7-535998528970}";

        /// <summary>
        /// Entries ending in _UUID or _CLSID in this group are lowercase with no braces. Any code
        /// that compares them as strings against an uppercase attribute value has to ignore case.
        /// </summary>
        public const string IOptimizableEntity_UUID = "a52169b6-29b9-4799-b45e-5e1ef171e84a";

        public const string IOptimizer_UUID = "d00dee60-efa6-4a16-89a2-0c78a774b8d7";

        public const string IOptimizeManager_UUID = "6c84e9b1-41d7-4e3b-9aa8-7c923e52ccd8";

        public const string IWFOptimizer_UUID = "2e66ec4d-e771-41b7-8e65-62172961fbf3";

        public const string IOptAlgorithmProps_UUID = "3589d8f4-b403-46cd-a52c-ff7a23171257";

        public const string COptimizeManager_CLSID = "9f2f730c-cfc2-4b81-a5c5-da291a1cdb11";

        public const string IOptimizableSignalContainer_UUID = "9162bba8-0b5a-4293-93bd-89ae30bbf143";

        public const string IOptimazableInputContainer_UUID = "2b4e2d73-ef8e-44e4-8a93-e98e7dc94a34";

        public const string COptimizableSignalContainer_CLSID = "db9978d4-374e-439a-afaa-b16ae8336d71";

        public const string COptimazableInputContainer_CLSID = "127d953b-5584-4c38-a2d9-44dc38e12df8";

        public const string CClassicOptimizer_CLSID = "5d15adac-62c0-47c4-84a7-bb1888561479";

        public const string CWFOptimizer_CLSID = "66b76c9a-7ac3-43e0-87ba-c6092a620c57";

        public const string IOptimizationWizard_UUID = "ff5f604b-1983-46e9-8712-6ae8157e0922";

        public const string COptimizationWizard_CLSID = "d5fc84fc-5b2f-44bc-a340-ebd3ac5ce6d9";

        public const string IResolveDlg_UUID = "2ae5f294-dcd1-4ee5-9a31-6d66bf2d7728";

        public const string CClassicOptProgressDlg_CLSID = "1ef510ca-2119-4934-9688-976d36e4bc87";

        public const string CWFOptProgressDlg_CLSID = "9dbdc635-ffdc-4bf5-a17c-a51f1cf9742a";

        public const string CMOOptProgressDlg_CLSID = "0b0a0165-3567-4815-ac61-535b633e87ea";

        public const string IGAOptAlgorithmPropertiesSelector_UUID = "ac72f29e-523f-4a3c-9703-e49bdb33b46e";

        public const string IOptCriteries_UUID = "5525700e-e1ad-4838-ab6e-9c3a1956dcf2";

        public const string CMOOptimizer_CLSID = "62682360-5c22-4c9b-8d47-ef43c1c6c76c";

        public const string IMOOptimizer_UUID = "ffa68595-f7d6-4e75-b367-a8fe098f3315";

        public const string IProgressDlg_UUID = "7a869c03-ee78-4f81-b631-585b6798b457";

        public const string IProgressInfo_UUID = "9aee7ca9-0f7f-4961-bfac-90fca27234c5";

        public const string IWFProgressInfo_UUID = "7d07a03e-18f1-4f60-b2bb-67245852dc25";

        public const string IMOProgressInfo_UUID = "92b601f9-c166-4de1-ad53-fda952e29555";

        public const string CWFOResults_CLSID = "ded4e0b3-f31d-4d7e-b807-dc197ba4596d";

        public const string CMOResults_CLSID = "bb3a269d-e05a-4255-9779-777de807ce40";

        public const string CClassicOptimizationResults_CLSID = "703c9bb8-2676-4a1b-ad71-30eef0c053e3";

        public const string IMOResults_UUID = "831b6f02-f57c-4e29-8aa6-f8eb2b784225";

        public const string COptReportSignalContainer_CLSID = "03d19df1-897d-4071-a2df-707a13330daf";

        public const string COptReportInputContainer_CLSID = "18dd9fb0-7c36-4d10-b320-8d8e065f281a";

        public const string IReportContainer_UUID = "4e890837-f9f1-4df4-8a8b-60599a9a72e8";

        public const string CWFOptResultContainer_CLSID = "4ac96478-c5db-4efe-bed1-d0874d59e2ff";

        public const string CMOOptResultContainer_CLSID = "cb2dbfd9-65a5-4c86-ba9b-35c4b63e8ef3";

        public const string OM_STRUCT_SWFOParamsBase_UUID = "741984a3-2da2-47f6-ad08-938c906f27ef";

        /// <summary>
        /// This holds the same digits as the Guid attribute on SWFOSampleData, which writes them in
        /// uppercase. If the struct's identifier changes, change both places to keep them equal.
        /// </summary>
        public const string OM_STRUCT_SWFOSampleData_UUID = "756ceaec-c8ee-42b8-b80b-c8eb2dd2dbc3";







        public const string CLSID_DEFINE_COMAdaptersModule = "{D4C776ED-E868-4193-8AF7-2BDDA8A5EA40}";


        /// <summary>
        /// The adapter class and interface ids are uppercase without braces, which differs from the
        /// lowercase form used by the optimization manager entries above.
        /// </summary>
        public const string COptimizeHelperAdapter_CLSID = "8704FCE8-1087-401F-8E25-709DE9462A4C";

        public const string IOptimizeHelperAdapter_UUID = "9A2466A6-F216-43AB-A532-28C07EE3F15E";











        public const string CLSID_DEFINE_COptReportModule = "{fd68d94f-26c1-48d1-9a6a-d4fe767ff02e}";


        /// <summary>
        /// This is a module name, not an identifier in GUID form, so it must not be passed to
        /// Guid.Parse.
        /// </summary>
        public const string NAME_DEFINE_COptReportModule = "MCOptReport";



        public const string CLSID_DEFINE_CComOptReport = "c77b97da-d1c4-4a41-b73a-0a0101ccce60";



        public const string CLSID_DEFINE_CComWFOReport = "78d8d84d-7047-4d48-b91f-198213ea098c";



        // Interface definitions

        public const string UUID_DEFINE_IOptimizationResultsHelper = "d5ae7333-aaf5-4fc6-8228-7bd4b0f5a41c";


        public const string UUID_DEFINE_IOptimizationReport = "bb48073b-00e7-46d3-bd2f-7596e42d7b19";



        public const string UUID_DEFINE_IWFOResultsHelper = "c0de7170-7e6e-4df4-8a9a-0825d001b6e8";



        public const string UUID_DEFINE_IWFOSampleResult = "4bb991ea-caa0-4e81-95ea-3409d9aabd8f";



        public const string COptimizationReportCLSID = "6cb592e2-137c-4b32-af9f-ed4fa8f2de4e";








        public const string CWFOReportCLSID = "bdc4ffa8-f44a-4414-b0ed-6e63618a4c16";



        /// <summary>
        /// This constant has neither a _CLSID nor a _UUID suffix, yet it holds a value in GUID form
        /// like the entries around it.
        /// </summary>
        public const string CMatrixWFOReport = "b630e4e2-bde7-4ca7-a54c-68b85dca68df";

    }

}
