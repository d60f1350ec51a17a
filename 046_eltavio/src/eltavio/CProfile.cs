/*
 * Holds two strings, broker and name, through get/set properties, and a static constructor writes
 * those two property names into a shared array.
 */
using eltavio;

namespace eltavio
{
	public class CProfile
	{
		private string _broker;
		private string _name;
		public static string[] properties;

		public CProfile(string __broker, string __name)
		{
			_broker = __broker;
			_name = __name;
		}

		public string broker {
			get { return _broker; }
			set { _broker = value; }
		}

		public string name {
			get { return _name; }
			set { _name = value; }
		}

		static CProfile()
		{
			int i = 0;
			properties = new string[2];

			properties[i++] = "broker";

			properties[i++] = "name";
		}
	};
}
