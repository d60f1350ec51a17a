/*
 * Line styles numbered implicitly from Solid at zero to Invisible at five, following their
 * trailing TS_ names.
 */
namespace ResourcesManaged.EnumTypes
{
    public enum ELineStyle
    {

        Solid,              // TS_SOLID = 0

        Dashed,             // TS_DASHED

        Dotted,             // TS_DOTTED

        DashDot,            // TS_DASH_DOT

        DashDotDotted,      // TS_DASH_DOT_DOT

        Invisible           // TS_LINE_INVISIBLE
    }
}
