/*
 * Holds two boxed value-type fields, SrcCmdID and NewCmdID, via get/set properties, and a static
 * constructor writes their names into a two-element array.
 */
using System;
using eltavio;

namespace eltavio
{
	public class CommandGenerateCommand
	{
		private System.ValueType _SrcCmdID;
		/// <summary>
		/// Either field accepts null or any boxed struct.
		/// </summary>
		private System.ValueType _NewCmdID;
		public static string[] properties;

		public CommandGenerateCommand(System.ValueType __SrcCmdID, System.ValueType __NewCmdID)
		{
			_SrcCmdID = __SrcCmdID;
			_NewCmdID = __NewCmdID;
		}

		public System.ValueType SrcCmdID {
			get { return _SrcCmdID; }
			set { _SrcCmdID = value; }
		}

		public System.ValueType NewCmdID {
			get { return _NewCmdID; }
			set { _NewCmdID = value; }
		}

		static CommandGenerateCommand()
		{
			int i = 0;
			properties = new string[2];

			properties[i++] = "SrcCmdID";

			properties[i++] = "NewCmdID";
		}
	};
}
