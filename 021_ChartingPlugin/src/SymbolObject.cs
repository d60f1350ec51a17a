/*
 * Wraps a mutable Symbol and lets the owner notify subscribers of symbol changes, history loads,
 * reloads and real-time bar events through the Fire methods.
 */
using System;
using PowerLanguage;

namespace ChartingPlugin
{
	public sealed class SymbolObject
	{
		/// <summary>
		/// Read through Symbol, so it throws while Symbol is null.
		/// </summary>
		public IntPtr ID { get { return Symbol.ID; } }
		public Symbol Symbol { get; set; }

		public delegate void TSymbolChanged(Symbol _new);

		public event TSymbolChanged SymbolChanged;
		public event EventHandler HistoryLoaded;
		public event EventHandler ReloadStart;
		public event EventHandler ReloadEnd;
		public event EventHandler NewRTBar;
		public event EventHandler UpdateRTBar;
		public event EventHandler PlayBackExist;

		public void FireSymbolChanged()
		{
			// Passes the current Symbol, so assign the new one before firing; the handler gets no
			// sender.
			if(SymbolChanged != null)
				SymbolChanged(Symbol);
		}

		/// <summary>
		/// Each Fire method checks for subscribers first, because invoking an event with none would
		/// throw a NullReferenceException.
		/// </summary>
		public void FireHistoryLoaded()
		{
			if(HistoryLoaded != null)
				HistoryLoaded(this, EventArgs.Empty);
		}

		public void FireReloadStart()
		{
			if(ReloadStart != null)
				ReloadStart(this, EventArgs.Empty);
		}

		public void FireReloadEnd()
		{
			if(ReloadEnd != null)
				ReloadEnd(this, EventArgs.Empty);
		}

		public void FireNewRTBar()
		{
			if(NewRTBar != null)
				NewRTBar(this, EventArgs.Empty);
		}

		public void FireUpdateRTBar()
		{
			if(UpdateRTBar != null)
				UpdateRTBar(this, EventArgs.Empty);
		}

		public void FirePlayBackExist()
		{
			if(PlayBackExist != null)
				PlayBackExist(this, EventArgs.Empty);
		}
	}
}
