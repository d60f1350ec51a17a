/*
 * Contract for a tree view of COM automation items: it is notified when a check state changes and
 * exposes a ForStart flag.
 */
namespace ComAutomationWrappers.Helpers
{
    public interface ITreeViewWithComAutoObjects
    {
        void ItemCheckStatusChanged();
        bool ForStart { get; }
    }
}
