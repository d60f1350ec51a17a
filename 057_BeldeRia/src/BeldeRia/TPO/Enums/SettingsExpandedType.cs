/*
 * Each setting group has its own power-of-two value, so several groups can share one integer,
 * combined with bitwise OR and tested with AND. None is zero and means no group.
 */
namespace BeldeRia.TPO.Enums
{
    /// <summary>
    /// Предназначен для определения типа настройки, то бишь раскрытой.
    /// </summary>
    public enum SettingsExpandedType
    {
        None        = 0,
        MPLetters   = 1,
        MPBlocks    = 2,
        MPBars      = 4,
        TPOCounts   = 8,
        ValueArea   = 16,
        IBR         = 32,
        IBRExt1     = 64,
        IBRExt2     = 128,
        IBRExt3     = 256,
        IBRExt4     = 512,
        VolumeProfile   = 1024,
        OpenRange       = 2048,
        Open            = 4096,
        Close           = 8192,
        PointOfControl  = 16384,
        Midpoint        = 32768,
        BaseStyle       = 65536,
        ValueArea2      = 131072
    }
}
