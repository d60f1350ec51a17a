/*
 * Holds the saved axis-selection state of an input selector and round-trips it through .NET custom
 * serialization. The state is an axis count, X and Y axis indices and a list of per-input states.
 * The deserialization constructor reads back the keys that GetObjectData writes, and Compare
 * checks value equality field by field.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ORV.OResultData;

namespace ORV.Controls
{
	[Serializable]
	public class InputSelectorState : ISerializable
	{
		public static int Version = 1;
		public int AxisCount { get; set; }
		public List<InputInfoState> States { get; set; }
		public int AxisX { get; set; }
		public int AxisY { get; set; }

		public InputSelectorState()
		{
			AxisCount = 0;
			States = new List<InputInfoState>();
			// Both axes start at -1, a value outside any zero-based index.
			AxisX = -1;
			AxisY = -1;
		}

		public InputSelectorState(SerializationInfo info, StreamingContext context)
		{
			if (info == null) throw new ArgumentNullException("info");

			AxisCount = info.GetInt32("AxisCount");
			AxisX = info.GetInt32("AxisX");
			AxisY = info.GetInt32("AxisY");
			States = (List<InputInfoState>) info.GetValue("States", typeof(List<InputInfoState>));
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (info == null) throw new ArgumentNullException("info");

			info.AddValue("Version", Version);
			info.AddValue("AxisCount", AxisCount);
			info.AddValue("AxisX", AxisX);
			info.AddValue("AxisY", AxisY);
			info.AddValue("States", States);
		}

		public bool Compare(object obj)
		{
			var state = obj as InputSelectorState;
			if (state == null) return false;

			if (AxisCount != state.AxisCount) return false;
			if (AxisX != state.AxisX) return false;
			if (AxisY != state.AxisY) return false;

			// Two null lists count as equal and exactly one null makes the states differ.
			// Otherwise the lists must match in length and order, checked element by element.
			if (States != null && state.States != null)
			{
				if (States.Count != state.States.Count) return false;
				if (States.Count > 0)
				{
					for (var i = 0; i < States.Count; i++)
						if (!States[i].Compare(state.States[i])) return false;
				}
			}
			else
				if (States != null || state.States != null) return false;

			return true;
		}
	}
}
