/*
 * Services the chart offers a plugin: per-symbol registrators and drawing registration, property
 * display and the currently selected object.
 */
using PowerLanguage;

namespace ChartingPlugin
{
	public interface IChartPluginHost
	{
		IChartCustomDrawRegistrator GetRegistrator(Symbol instr);
		void AddDrawObject(Symbol instr, IDrawObject _obj);
		void RemoveDrawObject(Symbol instr, IDrawObject _obj);
		void ShowPropertiesFor(Symbol instr);
		IDrawObject Selected { get; }
	}
}
