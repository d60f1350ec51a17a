namespace VisualLibrary.Controls.ListViewDragDrop.Interfaces
{
    /// <summary>Marks the items that a list view lets the user drag between lists.</summary>
    public interface IDragDropItem
    {
    }
}
