/*
 * Parameterless callback that implementers hold in a settable property.
 */
namespace BeldeRia.TPO.Interfaces
{
    public delegate void UpdateData();
    public interface ICOMUpdate
    {
        UpdateData UpdateDataAction { get; set; }
    }
}
