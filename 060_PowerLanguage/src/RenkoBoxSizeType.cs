/*
 * Two-value enum for the unit of a Renko box size: fixed price or percent.
 */
using ActiveObject.Interface;

namespace PowerLanguage
{
    [Aob( Prefix = "atc_", Namespace = "PowerLanguage" )]
    public enum RenkoBoxSizeType
    {
        FIXEDPRICE,
        PERCENT
    }
}
