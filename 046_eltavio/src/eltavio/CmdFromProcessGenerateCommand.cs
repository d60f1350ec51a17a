/*
 * Holds three boxed value-type fields (a source process ID, a source command ID and a new command
 * ID), each behind a get/set property, with a static array naming them in constructor order.
 */
using System;
using eltavio;

namespace eltavio
{
	public class CmdFromProcessGenerateCommand
	{
		private System.ValueType _SrcProcessID;
		private System.ValueType _SrcCmdID;
		/// <summary>
		/// Nothing here relates NewCmdID to SrcCmdID, so any value can be set.
		/// </summary>
		private System.ValueType _NewCmdID;
		public static string[] properties;

		public CmdFromProcessGenerateCommand(System.ValueType __SrcProcessID, System.ValueType __SrcCmdID, System.ValueType __NewCmdID)
		{
			_SrcProcessID = __SrcProcessID;
			_SrcCmdID = __SrcCmdID;
			_NewCmdID = __NewCmdID;
		}

		public System.ValueType SrcProcessID {
			get { return _SrcProcessID; }
			set { _SrcProcessID = value; }
		}

		public System.ValueType SrcCmdID {
			get { return _SrcCmdID; }
			set { _SrcCmdID = value; }
		}

		public System.ValueType NewCmdID {
			get { return _NewCmdID; }
			set { _NewCmdID = value; }
		}

		static CmdFromProcessGenerateCommand()
		{
			int i = 0;
			properties = new string[3];

			properties[i++] = "SrcProcessID";

			properties[i++] = "SrcCmdID";

			properties[i++] = "NewCmdID";
		}
	};
}
