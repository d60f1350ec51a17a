/*
 * Contract for a chart plugin: it is bound to a host by Initialize and released by UnInitialize
 * and Dispose. Instruments arrive as SymbolObject and are later addressed by their IntPtr ID, and
 * the plugin's state is saved to and restored from a string.
 */
using System;

namespace ChartingPlugin
{
	public interface IChartingPlugin : IDisposable
	{
		void Initialize(IChartPluginHost _host);
		void UnInitialize();
		void AddInstrument(SymbolObject _val);
		void RemoveInstrument(IntPtr _id);
		object CreateSnapshot(int data_number);
		IPerSymbolPlugin this[IntPtr _id] { get; }
		IPropertiesWnd InstrumentProperties(IntPtr _id);
		string Save();
		void Load(string _from);
		void AddDrawingVP(SymbolObject _val, long _drawID, IVPDrawController _controller);
		void RemoveDrawingVP(IntPtr _id, long _drawID);
		void EditDrawingVP(IntPtr _id, long _drawID, DateTime _start, DateTime _end, long _indexStart, long _indexEnd);
		void EditDrawingVP(IntPtr _id, long _drawID, bool _visible);
		IPropertiesWnd VPDrawingProperties(IntPtr _id, long _drawID);
	}
}
