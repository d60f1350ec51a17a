/*
 * Holds a CTradingCtx reference and three boxed value-type fields behind get/set properties. A
 * static constructor lists the four property names, with tradingCtx first as in the constructor.
 */
using System;
using eltavio;

namespace eltavio
{
	public class CPosition
	{
		private CTradingCtx _tradingCtx;
		private System.ValueType _marketPosition;
		private System.ValueType _avgEntryPrice;
		/// <summary>
		/// Like the other boxed fields, pl keeps whatever struct type was passed in, so readers
		/// must unbox to that same type.
		/// </summary>
		private System.ValueType _pl;
		public static string[] properties;

		public CPosition(CTradingCtx __tradingCtx, System.ValueType __marketPosition, System.ValueType __avgEntryPrice, System.ValueType __pl)
		{
			_tradingCtx = __tradingCtx;
			_marketPosition = __marketPosition;
			_avgEntryPrice = __avgEntryPrice;
			_pl = __pl;
		}

		public CTradingCtx tradingCtx {
			get { return _tradingCtx; }
			set { _tradingCtx = value; }
		}

		public System.ValueType marketPosition {
			get { return _marketPosition; }
			set { _marketPosition = value; }
		}

		public System.ValueType avgEntryPrice {
			get { return _avgEntryPrice; }
			set { _avgEntryPrice = value; }
		}

		public System.ValueType pl {
			get { return _pl; }
			set { _pl = value; }
		}

		static CPosition()
		{
			int i = 0;
			properties = new string[4];

			properties[i++] = "tradingCtx";

			properties[i++] = "marketPosition";

			properties[i++] = "avgEntryPrice";

			properties[i++] = "pl";
		}
	};
}
