using BeldeRia.TPO.CAS.Model;

namespace BeldeRia.TPO.CAS.ViewModel
{
    /// <summary>
    /// Raised when a scheme is saved or reverted, with the scheme it concerns.
    /// </summary>
    public delegate void ChangeStateCASScheme(CASRelease cas, ChangeStateType state);

    /// <summary>
    /// Тип изменения состояние схемы cas
    /// </summary>
    public enum ChangeStateType{Saved,Revert}
}
