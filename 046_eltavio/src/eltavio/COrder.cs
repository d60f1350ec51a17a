/*
 * Holds action and category as CSGeneratorEnums values and five more settings as boxed value
 * types, each behind a get/set property. A static array names the seven properties in constructor
 * order.
 */
using System;
using eltavio;

namespace eltavio
{
	public class COrder
	{
		/// <summary>
		/// The two enum fields are stored unboxed and cannot be null. The five System.ValueType
		/// fields below may hold null or any boxed struct, since the constructor performs no
		/// checks.
		/// </summary>
		private CSGeneratorEnums.MTPA_OrdrActn _action;
		private CSGeneratorEnums.MTPA_OrdrCtgry _category;
		private System.ValueType _stopPrice;
		private System.ValueType _limitPrice;
		private System.ValueType _qty;
		private System.ValueType _tifType;
		private System.ValueType _tifGTDDate;
		public static string[] properties;

		public COrder(CSGeneratorEnums.MTPA_OrdrActn __action, CSGeneratorEnums.MTPA_OrdrCtgry __category, System.ValueType __stopPrice, System.ValueType __limitPrice, System.ValueType __qty, System.ValueType __tifType, System.ValueType __tifGTDDate)
		{
			_action = __action;
			_category = __category;
			_stopPrice = __stopPrice;
			_limitPrice = __limitPrice;
			_qty = __qty;
			_tifType = __tifType;
			_tifGTDDate = __tifGTDDate;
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

		static COrder()
		{
			int i = 0;
			// Unlike CMTOrder, this array has no "tradingCtx" entry, so its seven names stop at
			// "tifGTDDate" at index 6.
			properties = new string[7];

			properties[i++] = "action";

			properties[i++] = "category";

			properties[i++] = "stopPrice";

			properties[i++] = "limitPrice";

			properties[i++] = "qty";

			properties[i++] = "tifType";

			properties[i++] = "tifGTDDate";
		}
	};
}
