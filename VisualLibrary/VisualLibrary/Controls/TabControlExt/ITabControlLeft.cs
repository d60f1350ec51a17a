namespace VisualLibrary.Controls.TabControlExt
{
    /// <summary>An item of a tab control with its tabs on the left: a tab that can be switched on and off.</summary>
    public interface ITabControlLeft
    {
        bool IsEnabled { get; set; }
    }
}
