/*
 * Pairs two boxed value-type fields, SrcProcessID and SrcCmdID, with a COrder reference behind
 * get/set properties. A static array lists the three property names.
 */
using System;
using eltavio;

namespace eltavio
{
	public class CmdFromProcessGenerateOrder
	{
		private System.ValueType _SrcProcessID;
		private System.ValueType _SrcCmdID;
		/// <summary>
		/// The COrder is kept by reference, so later changes to that order through another holder
		/// show through newOrder.
		/// </summary>
		private COrder _newOrder;
		public static string[] properties;

		public CmdFromProcessGenerateOrder(System.ValueType __SrcProcessID, System.ValueType __SrcCmdID, COrder __newOrder)
		{
			_SrcProcessID = __SrcProcessID;
			_SrcCmdID = __SrcCmdID;
			_newOrder = __newOrder;
		}

		public System.ValueType SrcProcessID {
			get { return _SrcProcessID; }
			set { _SrcProcessID = value; }
		}

		public System.ValueType SrcCmdID {
			get { return _SrcCmdID; }
			set { _SrcCmdID = value; }
		}

		public COrder newOrder {
			get { return _newOrder; }
			set { _newOrder = value; }
		}

		static CmdFromProcessGenerateOrder()
		{
			int i = 0;
			properties = new string[3];

			properties[i++] = "SrcProcessID";

			properties[i++] = "SrcCmdID";

			properties[i++] = "newOrder";
		}
	};
}
