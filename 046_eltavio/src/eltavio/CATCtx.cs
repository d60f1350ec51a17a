/*
 * Bundles a CSymbol reference with three boxed value-type fields behind plain get/set properties.
 * A static constructor lists those property names once for the whole type, in constructor-argument
 * order.
 */
using System;
using eltavio;

namespace eltavio
{
	public class CATCtx
	{
		private CSymbol _symbol;
		/// <summary>
		/// Typed as System.ValueType, so any struct is boxed on entry, and reading it back needs an
		/// unboxing cast to the exact stored type.
		/// </summary>
		private System.ValueType _traderID;
		private System.ValueType _signalNum;
		private System.ValueType _orderLineNum;
		public static string[] properties;

		public CATCtx(CSymbol __symbol, System.ValueType __traderID, System.ValueType __signalNum, System.ValueType __orderLineNum)
		{
			_symbol = __symbol;
			_traderID = __traderID;
			_signalNum = __signalNum;
			_orderLineNum = __orderLineNum;
		}

		public CSymbol symbol {
			get { return _symbol; }
			set { _symbol = value; }
		}

		public System.ValueType traderID {
			get { return _traderID; }
			set { _traderID = value; }
		}

		public System.ValueType signalNum {
			get { return _signalNum; }
			set { _signalNum = value; }
		}

		public System.ValueType orderLineNum {
			get { return _orderLineNum; }
			set { _orderLineNum = value; }
		}

		static CATCtx()
		{
			int i = 0;
			properties = new string[4];

			properties[i++] = "symbol";

			properties[i++] = "traderID";

			properties[i++] = "signalNum";

			properties[i++] = "orderLineNum";
		}
	};
}
