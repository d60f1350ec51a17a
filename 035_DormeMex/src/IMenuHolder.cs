/*
 * Contract for an object that fills a recent-items menu and raises ReloadMenu.
 */
namespace DormeMex
{
	using System.Windows.Forms;
	public interface IMenuHolder
	{
		void processRecentMenu(ToolStripItemCollection recentMenu);
		event System.EventHandler ReloadMenu;
	}
}
