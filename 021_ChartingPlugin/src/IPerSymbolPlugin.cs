/*
 * Per-instrument part of a plugin, with a properties window and visibility.
 */
namespace ChartingPlugin
{
	public interface IPerSymbolPlugin
	{
		IPropertiesWnd Properties { get; }
		bool Visible { get; set; }
	}
}
