/*
 * Keeps drawing objects in one list per data stream and calls the subclass hooks after each add or
 * successful remove, while the chart-specific members stay abstract.
 */
using System.Collections.Generic;

namespace ChartingPlugin
{
	public abstract class ChartPluginHostBase : IChartPluginHost
	{
		/// <summary>
		/// Keyed by Symbol.DataStream rather than ID; a list is created on the first add for a
		/// stream and is never taken out of the dictionary.
		/// </summary>
		protected readonly Dictionary<int, List<IDrawObject>> m_drawings = new Dictionary<int, List<IDrawObject>>();

		#region IChartPluginHost Members

		public abstract PowerLanguage.IChartCustomDrawRegistrator GetRegistrator(Symbol instr);

		public abstract void ShowPropertiesFor(Symbol instr);
		
		public abstract IDrawObject Selected { get; }

		protected abstract void on_drawing_added(Symbol instr, IDrawObject _obj);
		protected abstract void on_drawing_removed(Symbol instr, IDrawObject _obj);

		void IChartPluginHost.AddDrawObject(Symbol instr, IDrawObject _obj)
		{
			List<IDrawObject> ol;
			if(m_drawings.TryGetValue(instr.DataStream, out ol) == false)
			{
				ol = new List<IDrawObject>();
				m_drawings[instr.DataStream] = ol;
			}

			ol.Add(_obj);
			on_drawing_added(instr, _obj);
		}

		void IChartPluginHost.RemoveDrawObject(Symbol instr, IDrawObject _obj)
		{
			// The indexer throws if nothing was ever added for this data stream, and the hook runs
			// only when Remove finds the object.
			if(m_drawings[instr.DataStream].Remove(_obj))
			{
				on_drawing_removed(instr, _obj);
			}
		}
		#endregion
	}
}
