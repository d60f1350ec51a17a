/*
 * Holds the saved view settings of the 2D chart and serializes them by hand through ISerializable,
 * storing a version number so that older saved states can still be read. Saving writes the current
 * Version and every field except the SingleFunc ones. Loading reads the version first and fills
 * fields that older data lacks with defaults. Compare checks every serialized field, while
 * CompareFromMessage checks only the input-related subset.
 */
using OxyPlot;
using OxyPlot.Wpf;
using System;
using System.Runtime.Serialization;
using System.Windows.Media;
using ORV.Controls.Chart2D_OxyPlot.FunctionSelectorState;

namespace ORV.Controls
{
    [Serializable]
    public class Chart2DState : ISerializable
    {
        #region Var

        /// <summary>
        /// GetObjectData writes this as the "Version" entry, and the loading constructor branches
        /// on the stored value, reading a field only for versions known to contain it.
        /// </summary>
        public static int Version = 3;

        #endregion //Var

        #region Properties

        public FuncSelectorState FuncSelectorState { get; set; }
        public InputSelectorState InputSelectorState { get; set; }
        public int SelectedAxisX { get; set; }
        public int SelectedFunction { get; set; }
        public int SelectedInput { get; set; }
        public OxyPlot.OxyColor GradientColorFrom{ get; set; }
        public OxyPlot.OxyColor GradientColorTo { get; set; }
        public int RegViewType { get; set; }
        public bool IsSmooth { get; set; }
        /// <summary>
        /// The three SingleFunc properties are not saved, loaded or compared, so they are 0 after
        /// loading.
        /// </summary>
        public int SingleFuncCountView { get; set; }
        public int SingleFuncDiapasonIndexStart { get; set; }
        public int SingleFuncDiapasonIndexStop { get; set; }


        #endregion //Properties

        #region Constructors

        public Chart2DState()
        {
            this.FuncSelectorState = new FuncSelectorState();
            this.InputSelectorState = new InputSelectorState();

            // Set to -1 here, whereas the loading constructor sets a value read from the stream or
            // taken from the input selector state.
            this.SelectedAxisX = -1;
        }

        public Chart2DState(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
                throw new System.ArgumentNullException("info paramenter is NULL");

            // Read before anything else because it decides which entries exist; both selector
            // states are present in every version.
            int version = info.GetInt32("Version");

            this.FuncSelectorState = (ORV.Controls.Chart2D_OxyPlot.FunctionSelectorState.FuncSelectorState)info.GetValue("FuncSelectorState", typeof(ORV.Controls.Chart2D_OxyPlot.FunctionSelectorState.FuncSelectorState));
            this.InputSelectorState = (InputSelectorState)info.GetValue("InputSelectorState", typeof(InputSelectorState));
            if (version > 2)
            {
                this.SelectedAxisX = info.GetInt32("SelectedAxisX");
                this.SelectedFunction = info.GetInt32("SelectedFunction");
                this.SelectedInput = info.GetInt32("SelectedInput");
                this.GradientColorFrom = OxyPlot.OxyColor.FromUInt32(info.GetUInt32("GradientColorFrom"));
                this.GradientColorTo = OxyPlot.OxyColor.FromUInt32(info.GetUInt32("GradientColorTo"));
                this.RegViewType = info.GetInt32("RegViewType");
                this.IsSmooth = info.GetBoolean("IsSmooth");
            }
            else
            {
                // Versions 1 and 2 store no colors or selection indices, so defaults are used: a
                // blue-to-red gradient, function 0, input 0 and view type 0, with IsSmooth left
                // false.
                this.SelectedFunction = 0;
                this.SelectedInput = 0;
                this.GradientColorFrom = Colors.Blue.ToOxyColor();
                this.GradientColorTo = Colors.Red.ToOxyColor();
                this.RegViewType = 0;

                // Version 2 stored the X axis directly, but version 1 kept it only inside the
                // input selector state read above, so it is taken from there.
                if (version > 1)
                    this.SelectedAxisX = info.GetInt32("SelectedAxisX");
                else
                    this.SelectedAxisX = this.InputSelectorState.AxisX;
            }
        }

        #endregion //Constructors

        #region ISerializable Members

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
                throw new System.ArgumentNullException("info paramenter is NULL");

            info.AddValue("Version", Chart2DState.Version);
            info.AddValue("FuncSelectorState", this.FuncSelectorState);
            info.AddValue("InputSelectorState", this.InputSelectorState);
            info.AddValue("SelectedAxisX", this.SelectedAxisX);
            info.AddValue("SelectedFunction", this.SelectedFunction);
            info.AddValue("SelectedInput", this.SelectedInput);
            // Colors are stored as 32-bit values, the same form the loader turns back into colors
            // with OxyColor.FromUInt32.
            info.AddValue("GradientColorFrom", this.GradientColorFrom.ToUint());
            info.AddValue("GradientColorTo", this.GradientColorTo.ToUint());
            info.AddValue("RegViewType", this.RegViewType);
            info.AddValue("IsSmooth", this.IsSmooth);
        }

        #endregion //ISerializable Members

        #region Methods

        public bool Compare(object obj)
        {
            var state = obj as Chart2DState;
            if (state == null)
                return false;

            if (!this.FuncSelectorState.Compare(state.FuncSelectorState))
                return false;

            if (!this.InputSelectorState.Compare(state.InputSelectorState))
                return false;

            if (this.SelectedAxisX != state.SelectedAxisX)
                return false;

            if (this.SelectedFunction != state.SelectedFunction)
                return false;

            if (this.SelectedInput != state.SelectedInput)
                return false;

            // Colors are compared through their 32-bit form rather than as OxyColor values.
            if (this.GradientColorFrom.ToUint() != state.GradientColorFrom.ToUint())
                return false;

            if (this.GradientColorTo.ToUint() != state.GradientColorTo.ToUint())
                return false;

            if (this.RegViewType != state.RegViewType)
                return false;

            if (this.IsSmooth != state.IsSmooth)
                return false;

            return true;
        }

        /// <summary>
        /// Ignores the function selector, selected function, colors and smoothing, and returns true
        /// when both states agree on input selector, X axis, selected input and RegViewType.
        /// </summary>
        public bool CompareFromMessage(object obj)
        {
            var state = obj as Chart2DState;
            if (state == null)
                return false;

            if (!this.InputSelectorState.Compare(state.InputSelectorState))
                return false;

            if (this.SelectedAxisX != state.SelectedAxisX)
                return false;

            if (this.SelectedInput != state.SelectedInput)
                return false;

            if (this.RegViewType != state.RegViewType)
                return false;

            return true;
        }

        #endregion Methods
    }
}
