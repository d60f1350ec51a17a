/*
 * Wraps a single boxed value-type field in a get/set property, and its static constructor fills a
 * one-element array with that property's name.
 */
using System;
using eltavio;

namespace eltavio
{
	public class CAutoTradingStoppedEvent
	{
		private System.ValueType _m_controller_id;
		public static string[] properties;

		public CAutoTradingStoppedEvent(System.ValueType __m_controller_id)
		{
			_m_controller_id = __m_controller_id;
		}

		public System.ValueType m_controller_id {
			get { return _m_controller_id; }
			set { _m_controller_id = value; }
		}

		static CAutoTradingStoppedEvent()
		{
			int i = 0;
			properties = new string[1];

			properties[i++] = "m_controller_id";
		}
	};
}
