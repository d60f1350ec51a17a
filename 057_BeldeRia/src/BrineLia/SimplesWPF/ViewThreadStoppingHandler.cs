/*
 * Callback that receives the ViewThreadAdapter whose thread is stopping.
 */
namespace BrineLia.SimplesWPF
{
    internal delegate void ViewThreadStoppingHandler(ViewThreadAdapter sender);
}
