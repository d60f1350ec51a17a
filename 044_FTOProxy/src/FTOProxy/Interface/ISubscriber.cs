/*
 * Notified with MCStrategy instances when strategies are removed, one or many at a time, or
 * filled.
 */
using FTOProxy.Model.MCData;

namespace FTOProxy.Interface
{
	public interface ISubscriber
	{
		void StrategyRemove(MCStrategy strategy);
		void StrategyRemove(MCStrategy[] strategies);
		void StrategyFilled(MCStrategy strategy);
	}
}
