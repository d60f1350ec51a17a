/*
 * Declares a parameterless, void delegate type for callbacks that apply default settings.
 */
namespace BrineLia.SimplesWPF
{
    public delegate void SetDefaultSettings();
}
