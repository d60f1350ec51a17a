namespace WPFGraph.Properties
{
    /// <summary>
    /// Strings of the graph controls, read from Resources.resx beside this file.
    /// </summary>
    internal static class Resources
    {
        static readonly System.Resources.ResourceManager resourceMan =
            new System.Resources.ResourceManager("WPFGraph.Properties.Resources", typeof(Resources).Assembly);

        internal static string NoData => resourceMan.GetString("NoData");
        internal static string ExternalService => resourceMan.GetString("ExternalService");
    }
}
