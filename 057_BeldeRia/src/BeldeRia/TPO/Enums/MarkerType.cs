/*
 * Four marker shapes, an arrow or a chevron pointing left or right.
 */
namespace BeldeRia.TPO.Enums
{
    public enum MarkerType
    {
        LeftArrow, LeftChevron, RightArrow, RightChevron
    }
}
