/*
 * Describes a request by a CSymbol reference plus four boxed value-type fields, each behind a
 * get/set property. The static properties array names all five in constructor order.
 */
using System;
using eltavio;

namespace eltavio
{
	public class CDataRequest
	{
		private CSymbol _symbol;
		private System.ValueType _resolution;
		private System.ValueType _resolutionSize;
		/// <summary>
		/// startTime and finishTime are independent boxed values; nothing in this class compares
		/// them or requires any ordering between them.
		/// </summary>
		private System.ValueType _startTime;
		private System.ValueType _finishTime;
		public static string[] properties;

		public CDataRequest(CSymbol __symbol, System.ValueType __resolution, System.ValueType __resolutionSize, System.ValueType __startTime, System.ValueType __finishTime)
		{
			_symbol = __symbol;
			_resolution = __resolution;
			_resolutionSize = __resolutionSize;
			_startTime = __startTime;
			_finishTime = __finishTime;
		}

		public CSymbol symbol {
			get { return _symbol; }
			set { _symbol = value; }
		}

		public System.ValueType resolution {
			get { return _resolution; }
			set { _resolution = value; }
		}

		public System.ValueType resolutionSize {
			get { return _resolutionSize; }
			set { _resolutionSize = value; }
		}

		public System.ValueType startTime {
			get { return _startTime; }
			set { _startTime = value; }
		}

		public System.ValueType finishTime {
			get { return _finishTime; }
			set { _finishTime = value; }
		}

		static CDataRequest()
		{
			int i = 0;
			// Five slots for five assignments: i runs from 0 through 4 and ends at 5.
			properties = new string[5];

			properties[i++] = "symbol";

			properties[i++] = "resolution";

			properties[i++] = "resolutionSize";

			properties[i++] = "startTime";

			properties[i++] = "finishTime";
		}
	};
}
