/// <summary>
/// The decoder of the strings that the code hides. It decodes nothing: each call returns a neutral
/// placeholder made from its argument.
/// </summary>
internal static class c
{
    internal static string au(int id)
    {
        return "#" + id;
    }
}
