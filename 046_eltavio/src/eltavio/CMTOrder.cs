/*
 * Describes an order by two CSGeneratorEnums values, five boxed value-type fields and a
 * CTradingCtx reference, all with get/set properties. Its fields match COrder's plus the trading
 * context, and the static properties array lists all eight names in constructor order.
 */
using System;
using eltavio;

namespace eltavio
{
	public class CMTOrder
	{
		private CSGeneratorEnums.MTPA_OrdrActn _action;
		private CSGeneratorEnums.MTPA_OrdrCtgry _category;
		private System.ValueType _stopPrice;
		private System.ValueType _limitPrice;
		private System.ValueType _qty;
		private System.ValueType _tifType;
		private System.ValueType _tifGTDDate;
		/// <summary>
		/// Stored by reference, so the CTradingCtx, and the CProfile and CSymbol it points to, may
		/// be shared with other objects. Changing them through one holder shows through every
		/// other.
		/// </summary>
		private CTradingCtx _tradingCtx;
		public static string[] properties;

		public CMTOrder(CSGeneratorEnums.MTPA_OrdrActn __action, CSGeneratorEnums.MTPA_OrdrCtgry __category, System.ValueType __stopPrice, System.ValueType __limitPrice, System.ValueType __qty, System.ValueType __tifType, System.ValueType __tifGTDDate, CTradingCtx __tradingCtx)
		{
			_action = __action;
			_category = __category;
			_stopPrice = __stopPrice;
			_limitPrice = __limitPrice;
			_qty = __qty;
			_tifType = __tifType;
			_tifGTDDate = __tifGTDDate;
			_tradingCtx = __tradingCtx;
		}

		public CSGeneratorEnums.MTPA_OrdrActn action {
			get { return _action; }
			set { _action = value; }
		}

		public CSGeneratorEnums.MTPA_OrdrCtgry category {
			get { return _category; }
			set { _category = value; }
		}

		public System.ValueType stopPrice {
			get { return _stopPrice; }
			set { _stopPrice = value; }
		}

		public System.ValueType limitPrice {
			get { return _limitPrice; }
			set { _limitPrice = value; }
		}

		public System.ValueType qty {
			get { return _qty; }
			set { _qty = value; }
		}

		public System.ValueType tifType {
			get { return _tifType; }
			set { _tifType = value; }
		}

		public System.ValueType tifGTDDate {
			get { return _tifGTDDate; }
			set { _tifGTDDate = value; }
		}

		public CTradingCtx tradingCtx {
			get { return _tradingCtx; }
			set { _tradingCtx = value; }
		}

		static CMTOrder()
		{
			int i = 0;
			// Eight entries for eight assignments. "tradingCtx" goes last at index 7, after the
			// seven order fields, so i finishes at 8.
			properties = new string[8];

			properties[i++] = "action";

			properties[i++] = "category";

			properties[i++] = "stopPrice";

			properties[i++] = "limitPrice";

			properties[i++] = "qty";

			properties[i++] = "tifType";

			properties[i++] = "tifGTDDate";

			properties[i++] = "tradingCtx";
		}
	};
}
