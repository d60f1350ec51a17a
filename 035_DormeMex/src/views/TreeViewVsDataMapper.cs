/*
 * Maps a strategy ID to a tree node ID. Both are the same number, so 7 maps to 7.
 */
namespace DormeMex.views
{
	public class TreeViewVsDataMapper {
		public int StrategyNodeIdByStrategyId(int strategyId) {
			return strategyId;
		}
	}
}
