/*
 * Wraps a Surface, passes through its settings, title and tooltip, and adds a view of its inputs
 * that leaves out the positions given at construction.
 */
using ORV.OResultData;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

namespace ORV.Controls
{
    public class SurfaceAdapter
    {
        private int[]   SelectedIndexes     { get; set; }
        private Surface _surface            { get; set; }

        public InputSelector InputSettings
        {
            get { return _surface.InputSettings; }
        }
        
        public SurfaceParams StateSettings
        {
            get { return _surface.StateSettings; }
        }

        public string Title
        {
            get { return _surface.Title; }
        }

        public string ToolTip
        {
            get { return _surface.ToolTip; }
        }

        public IEnumerable<InputInfo> ActualFixedInputs
        {
            get
            {
                // Keeps each input whose position is not among the selected indexes. For example,
                // indexes {1} over three inputs yield those at 0 and 2. Calling the constructor
                // with no indexes gives an empty array, so every input is kept. An explicit null
                // array makes the condition false for all inputs, so none are returned.
                return _surface.InputSettings.Where((inp, idx) => SelectedIndexes != null && !SelectedIndexes.Contains(idx));
            }
        }

        public SurfaceAdapter(Surface surface, params int[] selectedIndexes)
        {
            _surface        = surface;
            SelectedIndexes = selectedIndexes;
        }
    }
}
