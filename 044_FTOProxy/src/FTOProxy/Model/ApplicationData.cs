using FTOProxy.EnumsType;
using BraraVex;
using StrategyOrdersMonitor.Interop;
using IxteTo.GuidsDefinitions;

namespace FTOProxy.Model
{
	/// <summary>
	/// Общее сообытие о закрытии приложения.
	/// </summary>
	public delegate void ApplicationShutDown();
}
