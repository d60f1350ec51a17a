/*
 * Keeps the 2D chart's per-function display choices. SeriaAttr is the live, bindable state of one
 * function, and SeraiaAttrState is its serializable snapshot. FuncSelectorState holds the
 * snapshots by name together with the legend switch, and reads and writes them under a registry
 * path. Update copies a snapshot back into a SeriaAttr only when the names match. Colours travel
 * as uint, with 0 meaning automatic.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BrineLia;
using OxyPlot;

namespace ORV.Controls
{
    /// <summary>One function (a column of values) as the 2D chart draws it: shown or not, and its colour.</summary>
    public class SeriaAttr : Notify
    {
        private bool _isVisible;
        private OxyColor _color = OxyColors.Automatic;

        public SeriaAttr(int index, string name)
        {
            Index = index;
            Name = name;
        }

        public int Index { get; }
        public string Name { get; }

        public bool IsVisible
        {
            get { return _isVisible; }
            set
            {
                // Setting the same value raises no PropertyChanged.
                if (_isVisible == value) return;
                _isVisible = value;
                OnPropertyChanged(() => IsVisible);
            }
        }

        public OxyColor Color
        {
            get { return _color; }
            set
            {
                if (_color == value) return;
                _color = value;
                OnPropertyChanged(() => Color);
            }
        }

        /// <summary>Takes the saved state of the function with the same name.</summary>
        public void Update(SeraiaAttrState state)
        {
            // A null state, or one saved for another function, leaves this one untouched.
            if (state == null || state.Name != Name)
                return;
            IsVisible = state.IsVisible;
            // A saved 0 (automatic) keeps the current colour rather than resetting it to
            // Automatic.
            if (state.Color != 0)
                Color = OxyColor.FromUInt32(state.Color);
        }
    }

    /// <summary>What is kept of a function: its name, whether it is shown, and its colour (0: automatic).</summary>
    [Serializable]
    public class SeraiaAttrState
    {
        public SeraiaAttrState()
        {
        }

        public SeraiaAttrState(SeriaAttr attr)
        {
            Name = attr.Name;
            IsVisible = attr.IsVisible;
            // Automatic is stored as 0; any other colour is stored as its packed uint value.
            Color = attr.Color.IsAutomatic() ? 0 : attr.Color.ToUint();
        }

        public string Name { get; set; }
        public bool IsVisible { get; set; }
        public uint Color { get; set; }

        public bool Compare(SeraiaAttrState other)
        {
            return other != null && other.Name == Name && other.IsVisible == IsVisible && other.Color == Color;
        }
    }
}

namespace ORV.Controls.Chart2D_OxyPlot.FunctionSelectorState
{
    /// <summary>
    /// The 2D chart's function settings: the legend, and each function's state by name. Kept in
    /// the registry, and as the default in a file of the application data folder.
    /// </summary>
    [Serializable]
    public class FuncSelectorState
    {
        public static string RegistryPath => Path.Combine(Properties.Settings.Default.RegMain, Properties.Settings.Default.RegChart2D);
        public static string FilePath => Path.Combine(ProductPathInfo.ProductPathInfo.ApplicationData, "ORV.Chart2D.Default");

        public bool IsLegendVisible { get; set; } = true;
        public Dictionary<string, SeraiaAttrState> FuncStates { get; set; } = new Dictionary<string, SeraiaAttrState>();

        public void SaveFromRegistry(string path)
        {
            RegHelpers.SaveRegistryDWORD(path, "Legend", IsLegendVisible ? 1 : 0);
            string funcs = Path.Combine(path, "Functions");
            // Runs on the Functions path before any function is written, so the subkeys written
            // below reflect only the current FuncStates.
            RegHelpers.RemoveRegistryKeys(funcs);
            foreach (var state in FuncStates.Values)
            {
                // Each function gets a subkey named after it. The colour is stored as an invariant
                // decimal string, for example 4294901760 for the uint 0xFFFF0000.
                string p = string.Format("{0}\\{1}", funcs, state.Name);
                RegHelpers.SaveRegistryString(p, "Name", state.Name);
                RegHelpers.SaveRegistryDWORD(p, "Visible", state.IsVisible ? 1 : 0);
                RegHelpers.SaveRegistryString(p, "Color", state.Color.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
        }

        public static FuncSelectorState LoadFromRegistry(string path)
        {
            var result = new FuncSelectorState();
            // A missing Legend value leaves IsLegendVisible at its default of true.
            int legend = 1;
            if (RegHelpers.ReadRegistryDWORD(path, "Legend", ref legend))
                result.IsLegendVisible = legend != 0;
            string funcs = Path.Combine(path, "Functions");
            string[] keys = null;
            if (RegHelpers.ReadRegistryKeysBySubPath(funcs, ref keys) && keys != null)
            {
                foreach (var key in keys)
                {
                    string p = string.Format("{0}\\{1}", funcs, key);
                    // Defaults for a subkey with missing values: the name falls back to the subkey
                    // name, the function is hidden (0), and the colour is "0", which means
                    // automatic.
                    string name = key, color = "0";
                    int visible = 0;
                    RegHelpers.ReadRegistryString(p, "Name", ref name);
                    RegHelpers.ReadRegistryDWORD(p, "Visible", ref visible);
                    RegHelpers.ReadRegistryString(p, "Color", ref color);
                    // Text that does not parse leaves c at 0, so the colour reads back as
                    // automatic.
                    uint.TryParse(color, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out uint c);
                    // The dictionary indexer is used, so a second subkey with the same Name
                    // overwrites the first.
                    result.FuncStates[name] = new SeraiaAttrState { Name = name, IsVisible = visible != 0, Color = c };
                }
            }
            return result;
        }

        public bool Compare(FuncSelectorState other)
        {
            // Equal counts plus every key of this set found in the other with an equal state means
            // both hold the same functions. For example, {A, B} against {A, C} fails at B.
            if (other == null || other.IsLegendVisible != IsLegendVisible || other.FuncStates.Count != FuncStates.Count)
                return false;
            return FuncStates.All(kv => other.FuncStates.TryGetValue(kv.Key, out var s) && kv.Value.Compare(s));
        }
    }
}
