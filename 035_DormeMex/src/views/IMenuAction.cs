/*
 * A single-action contract; ContextMenuItemUpdatable requires its menu type to implement it.
 */
namespace DormeMex.views
{
	public interface IMenuAction
	{
		void Do();
	}
}
