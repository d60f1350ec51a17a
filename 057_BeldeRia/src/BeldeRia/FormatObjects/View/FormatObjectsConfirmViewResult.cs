/*
 * Possible results of the format-objects confirm view, with None first.
 */
namespace BeldeRia.FormatObjects.View
{
    public enum FormatObjectsConfirmViewResult
    {
        None,
        Yes,
        YesNotAsk,
        No,
        NoNotAsk,
    }
}
