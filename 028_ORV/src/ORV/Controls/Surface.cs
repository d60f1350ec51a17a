/*
 * Pairs an input selection with its surface display parameters and derives a caption from the
 * parameters. When a source name is set, Title is a fixed resource string and ToolTip is that
 * source name; otherwise both use the parameters' Name.
 */
using ORV.OResultData;
using BrineLia;
using System;

namespace ORV.Controls
{
    public class Surface:IDisposable
    {
        public InputSelector InputSettings      { get; private set; }
        public SurfaceParams StateSettings      { get; private set; }

        public string Title
        {
            get { if (!String.IsNullOrWhiteSpace(StateSettings.SourceName)) return Properties.Resources.LoadedFromFile;
                  else return StateSettings.Name; }
        }

        public string ToolTip
        {
            get { if (!String.IsNullOrWhiteSpace(StateSettings.SourceName)) return StateSettings.SourceName;
                  else return StateSettings.Name; }
        }

        public Surface(InputSelector inputSettings, SurfaceParams stateSettings)
        {
            this.InputSettings  = inputSettings;
            this.StateSettings  = stateSettings;
        }

        /// <summary>
        /// Disposes the result data reached through the input selection, so that data must not be
        /// used after the Surface is disposed.
        /// </summary>
        public void Dispose()
        {
            InputSettings.ORData.Dispose();
        }
    }
}
