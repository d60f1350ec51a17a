namespace WPFGraph.EnumTypes
{
    /// <summary>
    /// Тип состояния процесса
    /// </summary>
    public enum ETimeProgressType
    {
        /// <summary>
        /// None is 0, so it is the default value of this enum.
        /// </summary>
        None = 0,
        Generation = 1,
        Placing = 2,
        Active = 3,
        Final = 4,
        Equally = 5
    }
}
