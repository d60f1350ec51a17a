namespace WPFGraph.EnumTypes
{
    /// <summary>
    /// Тип отображения графа (сжатый/развернутый)
    /// </summary>
    public enum ETimeGraphType
    {
        /// <summary>
        /// The numeric values are given explicitly, so they stay the same if the order of members
        /// changes.
        /// </summary>
        Compact = 0,
        Full = 1,
        EEventAttach = 2
    }
}
