/*
 * Holds one chart instrument's handle, data stream number, settings and sessions; the settings can
 * be swapped later while the rest stays fixed.
 */
using System;
using PowerLanguage;

namespace ChartingPlugin
{
	/// <summary>
	/// Класс описывает родительский символ.
	/// </summary>
	public sealed class Symbol
	{
		PriceCtx m_ctx;

		public Symbol(IntPtr id, IInstrumentSettings settings, IROList<SessionObject> sessions, int _data_stream)
		{
			ID = id;
			DataStream = _data_stream;
			Settings = settings;
			Sessions = sessions;
		}

		public int DataStream { get; private set; }
		public IntPtr ID { get; private set; }
		public IInstrumentSettings Settings { get; private set; }
		public InstrumentDataRequest Request
		{
			// Built anew on every read from the current Settings.
			get { return new InstrumentDataRequest(Settings, Settings.Resolution, Settings.Request); }
		}

		public IROList<SessionObject> Sessions { get; private set; }

		public PriceCtx Ctx
		{
			// Created once on first read; UpdateSettings does not reset it, so it keeps the
			// settings that were in force at that time.
			get { return m_ctx ?? (m_ctx = new PriceCtx(Settings)); }
		}

		public void UpdateSettings(IInstrumentSettings settings)
		{
			Settings = settings;
		}
	}
}
