/*
 * Holds four boxed value-type fields and one CSGeneratorEnums.EATActionReason value, each behind a
 * get/set property. A static constructor records the five property names in constructor order.
 */
using System;
using eltavio;

namespace eltavio
{
	public class CATRealtimeEvent
	{
		private System.ValueType _m_controller_id;
		private System.ValueType _eventID;
		/// <summary>
		/// Unlike the other fields this one is a typed enum, stored unboxed, so it cannot hold null
		/// and needs no cast when read.
		/// </summary>
		private CSGeneratorEnums.EATActionReason _reason;
		/// <summary>
		/// lastBid and lastAsk are separate boxed values, and nothing here relates them or checks
		/// their types.
		/// </summary>
		private System.ValueType _lastBid;
		private System.ValueType _lastAsk;
		public static string[] properties;

		public CATRealtimeEvent(System.ValueType __m_controller_id, System.ValueType __eventID, CSGeneratorEnums.EATActionReason __reason, System.ValueType __lastBid, System.ValueType __lastAsk)
		{
			_m_controller_id = __m_controller_id;
			_eventID = __eventID;
			_reason = __reason;
			_lastBid = __lastBid;
			_lastAsk = __lastAsk;
		}

		public System.ValueType m_controller_id {
			get { return _m_controller_id; }
			set { _m_controller_id = value; }
		}

		public System.ValueType eventID {
			get { return _eventID; }
			set { _eventID = value; }
		}

		public CSGeneratorEnums.EATActionReason reason {
			get { return _reason; }
			set { _reason = value; }
		}

		public System.ValueType lastBid {
			get { return _lastBid; }
			set { _lastBid = value; }
		}

		public System.ValueType lastAsk {
			get { return _lastAsk; }
			set { _lastAsk = value; }
		}

		static CATRealtimeEvent()
		{
			int i = 0;
			properties = new string[5];

			properties[i++] = "m_controller_id";

			properties[i++] = "eventID";

			properties[i++] = "reason";

			properties[i++] = "lastBid";

			properties[i++] = "lastAsk";
		}
	};
}
