/*
 * Carries six boxed value-type fields behind get/set properties. A static constructor fills a
 * six-element array with their names in constructor order.
 */
using System;
using eltavio;

namespace eltavio
{
	public class CRTPeriodicalEvent
	{
		private System.ValueType _m_controller_id;
		private System.ValueType _eventID;
		private System.ValueType _LastAsk;
		private System.ValueType _LastBid;
		/// <summary>
		/// The string "tracePriod" in the properties array repeats this name letter for letter, so
		/// renaming the property means editing both.
		/// </summary>
		private System.ValueType _tracePriod;
		private System.ValueType _tickCountInPeriod;
		public static string[] properties;

		/// <summary>
		/// The parameter order puts LastAsk before LastBid, the reverse of CATRealtimeEvent. A
		/// positional call that swaps them compiles without error because both are
		/// System.ValueType.
		/// </summary>
		public CRTPeriodicalEvent(System.ValueType __m_controller_id, System.ValueType __eventID, System.ValueType __LastAsk, System.ValueType __LastBid, System.ValueType __tracePriod, System.ValueType __tickCountInPeriod)
		{
			_m_controller_id = __m_controller_id;
			_eventID = __eventID;
			_LastAsk = __LastAsk;
			_LastBid = __LastBid;
			_tracePriod = __tracePriod;
			_tickCountInPeriod = __tickCountInPeriod;
		}

		public System.ValueType m_controller_id {
			get { return _m_controller_id; }
			set { _m_controller_id = value; }
		}

		public System.ValueType eventID {
			get { return _eventID; }
			set { _eventID = value; }
		}

		public System.ValueType LastAsk {
			get { return _LastAsk; }
			set { _LastAsk = value; }
		}

		public System.ValueType LastBid {
			get { return _LastBid; }
			set { _LastBid = value; }
		}

		public System.ValueType tracePriod {
			get { return _tracePriod; }
			set { _tracePriod = value; }
		}

		public System.ValueType tickCountInPeriod {
			get { return _tickCountInPeriod; }
			set { _tickCountInPeriod = value; }
		}

		static CRTPeriodicalEvent()
		{
			int i = 0;
			properties = new string[6];

			properties[i++] = "m_controller_id";

			properties[i++] = "eventID";

			properties[i++] = "LastAsk";

			properties[i++] = "LastBid";

			properties[i++] = "tracePriod";

			properties[i++] = "tickCountInPeriod";
		}
	};
}
