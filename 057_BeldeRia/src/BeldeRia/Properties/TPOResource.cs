namespace BeldeRia.Properties
{
    /// <summary>The texts of the TPO and trading settings that their views show.</summary>
    public static class TPOResource
    {
        public static string Left { get { return "Left"; } }

        public static string Right { get { return "Right"; } }

        public static string TAB_VolumeProfile { get { return "Volume Profile"; } }

        public static string TAB_LastPriceMarker { get { return "Last Price Marker"; } }

        public static string DynamicTradingVM_CurrentCPUUse_TODO__trying_to_use_max_cores_number { get { return "Use the maximum number of cores?"; } }
    }
}
