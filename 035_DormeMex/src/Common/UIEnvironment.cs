/*
 * Contracts for the UI environment: one interface exposes the application's tool windows, the
 * workspace manager and a Verify call, and the other raises a parameterless Verifying event
 * through its own VerifyHandler delegate.
 */
namespace DormeMex.Common
{
	using DormeMex.windows;
	public interface IUIEnvironment
	{
        void Verify();
		TreeWindow TreeWindow {get; }
        GridWindow GridWindow { get; }
		DataRangeWindow DataRangeWindow {get;}
		PortfolioSettingsWindow PortfolioSettingsWindow {get;}
		IWorkspaceManager WorkspaceManager {get;}
		RTProgressWindow RTPorogressWindow {get;}
        ATOPT ATOPTWindow { get; }
		RTGraphForm RTGraphWindow {get;}
        GraphWnd GraphWnd { get; }
		RTGraphPropertiesWindow RTGraphPropertiesWindow {get;}
		StrategyDetails StrategyDetailsWindow {get;}
	}
	public delegate void VerifyHandler();
	public interface IVerificator
	{
		event VerifyHandler Verifying;
	}
}
