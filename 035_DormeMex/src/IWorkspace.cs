/*
 * Workspace contract: save, save-as and load by path, each with a command ID, plus access to the
 * portfolio manager.
 */
namespace DormeMex
{
	using PMAdapterInterface.portfolio;
	
	public interface IWorkspace
	{
		bool Save(int cmdID);
		bool SaveAs(int cmdID);
        void Load(int cmdID, string path);
		IPortfolioManager PortfolioManager { get; }
	}
}
