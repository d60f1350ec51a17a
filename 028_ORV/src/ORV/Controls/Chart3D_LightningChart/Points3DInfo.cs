/*
 * Wraps one 3D series of a surface, the series at a fixed Z value, and keeps its appearance in
 * step with selection, mouse hover and settings. Among the wrappers of one surface in the view
 * model's Objects3D, checking one unchecks the others. CheckSeriesActivated computes color, fill,
 * wireframe and visibility, and the constructor, both setters and both change handlers call it.
 * Dispose unhooks the handlers and clears the references, so a pending hover refresh does nothing.
 */
using System;
using System.Linq;
using System.Threading;
using Arction.Wpf.Charting;
using Arction.Wpf.Charting.Markers;
using Arction.Wpf.Charting.Series;
using Arction.Wpf.Charting.SeriesXY;
using Arction.Wpf.Charting.Views.ViewLinearGauge;
using Arction.Wpf.Charting.Axes;
using Arction.Wpf.Charting.Annotations;
using Arction.Wpf.Charting.Titles;
using System.Windows.Media;
using System.ComponentModel;
using ORV.Controls.Chart3D_LightningChart.Enums;
using BrineLia;
using Arction.Wpf.Charting.Series3D;

namespace ORV.Controls.Chart3D_LightningChart
{
    public class Points3DInfo : Notify, IDisposable
    {
        #region Fields

        private bool _isChecked;
        private bool _isMouseOver;

        #endregion

        #region Props

        public Chart3DLightningChartVM VMContext { get; private set; }
        public int SurfaceIndex { get; private set; }
        public double FixZValue { get; private set; }
        public string Title { get { return ORV.Properties.Resources.InputValue; } }
        public string ToolTip { get { return $"{Title} {FixZValue}"; } }
        public SeriesBase3D BaseSeries { get; private set; }
        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                if (_isChecked != value)
                {
                    _isChecked = value;
                    OnPropertyChanged(() => this.IsChecked);
                    CheckSeriesActivated();

                    // Only a change to true clears the others, and unchecking leaves siblings
                    // alone, so a surface can end up with none checked.
                    if (_isChecked)
                    {
                        VMContext.Objects3D
                            .Where(o => o.SurfaceIndex == this.SurfaceIndex && o != this)
                            .ForEach(o => o.IsChecked = false);
                    }
                }
            }
        }
        public bool IsMouseOver
        {
            get { return _isMouseOver; }
            set
            {
                // Unlike IsChecked, this raises the change notification even when the value is
                // unchanged.
                _isMouseOver = value;
                OnPropertyChanged(() => this.IsMouseOver);
                // Leaving the series refreshes at once. Entering waits 100 ms on a new thread and
                // then runs the refresh synchronously with Send on the captured context, not on
                // the worker thread. If Dispose runs in the meantime, VMContext is null and the
                // callback skips the refresh.
                if (!value) CheckSeriesActivated();
                else new Thread(() =>
                {
                    Thread.Sleep(100);
                    _syncContext.Send((__) => { if (this.VMContext != null) CheckSeriesActivated(); }, null);
                }).Start();
            }
        }
        public bool IsViewPopulateInputs { get; private set; }
        public Surface SurfaceObject { get; private set; }
        /// <summary>
        /// A field initializer, so it is captured before the constructor body runs; the hover
        /// callback posts to it.
        /// </summary>
        private SynchronizationContext _syncContext = BaseViewModel.GetSynchronizationContext();

        #endregion

        #region Constructor

        public Points3DInfo(Chart3DLightningChartVM vmContext, int surfaceIndex, double fixZValue, SeriesBase3D baseSeries, bool isViewPopulateInputs)
        {
            this.VMContext = vmContext;
            this.SurfaceIndex = surfaceIndex;
            this.SurfaceObject = this.VMContext.Surfaces[this.SurfaceIndex];
            this.FixZValue = fixZValue;
            this.BaseSeries = baseSeries;
            this.IsViewPopulateInputs = isViewPopulateInputs;
            // Starts checked only if Objects3D holds no wrapper for this surface yet: the first of
            // three series for surface 0 is checked and the next two are not. The field is set
            // directly, so siblings are not unchecked here.
            this._isChecked = !this.VMContext.Objects3D.Where(o => o.SurfaceIndex == this.SurfaceIndex).Any();

            CheckSeriesActivated();

            this.VMContext.PropertyChanged += VMContext_PropertyChanged;
            this.SurfaceObject.StateSettings.PropertyChanged += Settings_PropertyChanged;
        }

        #endregion

        #region Methods

        private void CheckSeriesActivated()
        {
            var surfaceSeries = this.BaseSeries as SurfaceMeshSeries3D;
            var plineSeries = this.BaseSeries as PointLineSeries3D;

            // These defaults apply to checked or hovered series, and to every series when
            // IsViewPopulateInputs is false: a white base, fill paletted by Y, wireframe as the
            // view model says, and line color and visibility from the surface settings.
            SurfaceWireframeType3D wire = this.VMContext.IsWireframe ? SurfaceWireframeType3D.Wireframe : SurfaceWireframeType3D.None;
            SurfaceFillStyle fill = SurfaceFillStyle.PalettedByY;
            Color color = Colors.White;
            Color plineColor = this.SurfaceObject.StateSettings.FigureColor;
            bool isVisible = this.SurfaceObject.StateSettings.IsVisible;

            if (this.IsViewPopulateInputs)
            {
                // Only series that are neither checked nor hovered are dimmed, and the surface
                // view type chooses between a transparent base with point fill, wireframe only, or
                // nothing drawn.
                if (!this.IsChecked && !this.IsMouseOver)
                {
                    color = Colors.Transparent;
                    fill = SurfaceFillStyle.FromSurfacePoints;
                    if (this.VMContext.TypePopulateSurfacesView == ETypePopulateView.WireframeNotSelected)
                    {
                        fill = SurfaceFillStyle.None;
                        wire = SurfaceWireframeType3D.Wireframe;
                    }
                    else if (this.VMContext.TypePopulateSurfacesView == ETypePopulateView.HideNotSelected)
                    {
                        fill = SurfaceFillStyle.None;
                        wire = SurfaceWireframeType3D.None;
                    }

                    plineColor = ColorHelper.UpdateColorAlpha(Colors.WhiteSmoke, 100);
                    if (plineSeries != null)
                    {
                        // Point-line series are also hidden under HideNotSelected for plines, but
                        // this never makes visible a series the settings hide.
                        if (isVisible) isVisible = this.VMContext.TypePopulatePlinesView != ETypePopulateView.HideNotSelected;
                    }
                }
            }

            if (surfaceSeries != null)
            {
                // Each property is written only when it differs, so repeated event-driven
                // refreshes leave the chart untouched when nothing changed; a series of any other
                // type is not modified.
                if (surfaceSeries.BaseColor != color) surfaceSeries.BaseColor = color;
                if (surfaceSeries.Fill != fill) surfaceSeries.Fill = fill;
                if (surfaceSeries.WireframeType != wire) surfaceSeries.WireframeType = wire;
                if (surfaceSeries.Visible != isVisible) surfaceSeries.Visible = isVisible;
            }
            else if (plineSeries != null)
            {
                if (plineSeries.Material.DiffuseColor != plineColor) plineSeries.Material.DiffuseColor = plineColor;
                if (plineSeries.Visible != isVisible) plineSeries.Visible = isVisible;
            }
        }


        #endregion

        #region EventHandlers

        private void VMContext_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var dContext = sender as Chart3DLightningChartVM;

            // Only the three view-model properties that CheckSeriesActivated reads trigger a
            // refresh.
            if (e.PropertyName == Notify.GetPropertyName(() => dContext.IsWireframe) ||
                e.PropertyName == Notify.GetPropertyName(() => dContext.TypePopulateSurfacesView) ||
                e.PropertyName == Notify.GetPropertyName(() => dContext.TypePopulatePlinesView))
            {
                CheckSeriesActivated();
            }
        }

        private void Settings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var sParams = sender as SurfaceParams;
            if (sParams != null)
            {
                // Only IsVisible changes in the surface settings trigger a refresh.
                if (e.PropertyName.Equals(Notify.GetPropertyName(() => sParams.IsVisible)))
                {
                    CheckSeriesActivated();
                }
            }
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            // Handlers are unhooked before the references are cleared; after this, any call to
            // CheckSeriesActivated would find VMContext and SurfaceObject null.
            this.VMContext.PropertyChanged -= VMContext_PropertyChanged;
            this.SurfaceObject.StateSettings.PropertyChanged -= Settings_PropertyChanged;
            this.SurfaceObject = null;
            this.VMContext = null;
            this.BaseSeries = null;
        }

        #endregion
    }
}
