/*
 * Describes one input parameter with its current value and an optional Start/Stop/Step range, and
 * renders it as text.
 */
namespace ORV.Helper
{
	public class InputHelper
	{
		public string Name { get; set; }
		public string SubName { get; set; }
		public double Current { get; set; }
		public double Start { get; set; }
		public double Stop { get; set; }
		public double Step { get; set; }
		public bool IsInit { get; private set; }

		/// <summary>
		/// An uninitialised helper shows no range. Start 2 and Stop 2 render as "(2)", while Start
		/// 1, Stop 5 and Step 0.5 render as "(1...5, 0.5)".
		/// </summary>
		public string RangeInfo => IsInit ? (Start != Stop ? $"({Start}...{Stop}, {Step})" : $"({Start})") : "";

		public InputHelper(bool isInit)
		{
			IsInit = isInit;
		}

		public InputHelper(string name, string subName, double current, double start, double stop, double step)
		{
			Name = name;
			SubName = subName;
			Current = current;
			Start = start;
			Stop = stop;
			Step = step;

			IsInit = true;
		}

		public override string ToString() => Name + ' ' + SubName + ' ' + RangeInfo;
	}
}
