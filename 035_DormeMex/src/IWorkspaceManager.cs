/*
 * WspCreateType tells CreateWorkspace whether to make a new workspace or load one. The manager
 * also closes workspaces, exits and restarts, with most calls taking a command ID.
 */
namespace DormeMex
{
    public enum WspCreateType
    {
        New, Load
    };
}
namespace DormeMex.Common
{
	using PMAdapterInterface.portfolio;

	public interface IWorkspaceManager
	{
		bool SaveWorkspace(int cmdID);
		bool SaveWorkspaceAs(int cmdID);
        void CreateWorkspace(int cmdID, WspCreateType _createType);
        void CloseWorkspace(int cmdID);
		void ExitApp(int cmdID);
		void RestartWithDefaultApp();
	}
}
