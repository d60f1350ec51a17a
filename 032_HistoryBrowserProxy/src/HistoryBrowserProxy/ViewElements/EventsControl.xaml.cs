/*
 * Hosts a zoomable timeline graph of log events and ranges taken from an HBLogEnviroment. Setting
 * LogEnviroment subscribes the control to the environment's PropertyChanged. Once the environment
 * is both initialized and filled, ChangeDocument rebuilds a GraphTime from the current session's
 * modules. It attaches each EventDiapason as a range and each TimeEventGeneric as a point, nested
 * under the item's parent when it has one. The slider handler sets the graph layout's own
 * ZoomScaleProc, Ctrl+wheel steps that slider, and this control's ZoomScaleProc applies a separate
 * LayoutTransform scale. Right-clicking a record with certain codes builds menu commands that
 * gather related records and show them as text in a modal window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using BrineLia;
using WPFGraph.Model;
using WPFGraph.ViewElements;
using HistoryBrowserProxy.Interface;
using HistoryBrowserProxy.Model.Logs;
using HistoryBrowserProxy.Model;

namespace HistoryBrowserProxy.ViewElements
{
    public partial class EventsControl : UserControl
    {
        /// <summary>
        /// Changing this property moves the PropertyChanged subscription from the old environment
        /// to the new one.
        /// </summary>
        public static readonly DependencyProperty LogEnviromentProperty = DependencyProperty.Register("LogEnviroment", typeof(HBLogEnviroment), typeof(EventsControl), new PropertyMetadata(LogEnviromentPropertyChanged));
        public HBLogEnviroment LogEnviroment
        {
            get { return (HBLogEnviroment)GetValue(LogEnviromentProperty); }
            set { SetValue(LogEnviromentProperty, value); }
        }
        static void LogEnviromentPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (EventsControl)d;

            if (control != null)
            {
                if (e.OldValue is HBLogEnviroment)
                    (e.OldValue as HBLogEnviroment).PropertyChanged -= control.LogEnviroment_PropertyChanged;

                if (e.NewValue is HBLogEnviroment)
                    (e.NewValue as HBLogEnviroment).PropertyChanged += control.LogEnviroment_PropertyChanged;

                // Calls the handler once by hand with the IsInitialized name, so an environment
                // that is already initialized and filled is drawn at once instead of waiting for
                // its next change. When the new value is null, the handler gets a null sender and
                // does nothing.
                control.LogEnviroment_PropertyChanged(control.LogEnviroment, new System.ComponentModel.PropertyChangedEventArgs(Notify.GetPropertyName(() => control.LogEnviroment.IsInitialized)));
            }
        }

        #region private IEnumerable<ITreeBase> _records;
        /// <summary>
        /// Top-level tree built from _modules by LogsViewCombinator.EventsCombi, rebuilt on each
        /// ChangeDocument.
        /// </summary>
        private IEnumerable<ITreeBase> _records;
        #endregion //private IEnumerable<ITreeBase> _records;
        #region private ILogsModuleExt[] _modules;
        /// <summary>
        /// Modules of the current session whose MapCodes is non-null. The Symbol Mapping command
        /// searches these instead of a record's AllModules.
        /// </summary>
        private ILogsModuleExt[] _modules;
        #endregion //private ILogsModuleExt[] _modules;

        /// <summary>
        /// A percentage that defaults to 100. SetZoom divides it by 100, so 100 means a scale of
        /// 1.0.
        /// </summary>
        public static readonly DependencyProperty ZoomScaleProcProperty = DependencyProperty.Register("ZoomScaleProc", typeof(double), typeof(EventsControl), new PropertyMetadata((double)100, ZoomScaleProcPropertyChanged));
        public double ZoomScaleProc
        {
            get { return (double)GetValue(ZoomScaleProcProperty); }
            set { SetValue(ZoomScaleProcProperty, value); }
        }
        static void ZoomScaleProcPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (EventsControl)d;

            if (control != null)
            {
                control.SetZoom();
            }
        }

        #region private SynchronizationContext syncContext { get; set; }
        /// <summary>
        /// Holds the context of the thread that created the control, so ChangeDocument can marshal
        /// back to it.
        /// </summary>
        private SynchronizationContext syncContext { get; set; }
        #endregion //private SynchronizationContext syncContext { get; set; }
        #region public ContextMenu TreeCMenu { get; set; }
        public ContextMenu TreeCMenu { get; set; }
        #endregion //public ContextMenu TreeCMenu { get; set; }

        #region public EventsControl()
        public EventsControl()
        {
            InitializeComponent();

            TreeCMenu = new ContextMenu();

            // Must be read here, on the creating thread. Read later from a worker thread, Current
            // would usually be a different context or null.
            syncContext = SynchronizationContext.Current;

            // The wheel is caught in the preview phase, so Ctrl+wheel zoom can mark it handled
            // before the bubbling MouseWheel reaches elements inside the layout.
            glayout.PreviewMouseWheel += Glayout_PreviewMouseWheel;
        }
        #endregion //public EventsControl()

        #region private void ChangeDocument(LogsSession sessia)
        private void ChangeDocument(LogsSession sessia)
        {
            // When called from another thread, re-enters on the captured context with Send, which
            // blocks until done. This way the graph is built and assigned on the creating thread.
            if (syncContext != null && syncContext != SynchronizationContext.Current)
            {
                //Invoke in main thread
                syncContext.Send(_ => ChangeDocument(sessia), null);
                return;
            }

            //Add source
            var grTime = new GraphTime();
            grTime.OrientationTime = WPFGraph.EnumTypes.ETimeOrientation.EEndFromZero;
            grTime.GraphTimeType = WPFGraph.EnumTypes.ETimeGraphType.EEventAttach;
            grTime.Padding = new Thickness(5.0, 5.0, 30.0, 5.0);

            // With no environment, an empty GraphTime is still assigned below, which clears any
            // previous graph.
            if(LogEnviroment != null)
            {
                // Modules without MapCodes are dropped before their records are combined.
                _modules = LogEnviroment.GetFlatListLogsModule(sessia).Where(m => m.MapCodes != null).ToArray();
                _records = Model.Logs.LogsViewCombinator.EventsCombi(_modules).ToArray();
                // Walks the whole tree as a flat list, so nested ranges and events are attached
                // too, each under its own Parent.
                var flat = TreeBase.GetFlatList(_records);
                foreach (var f in flat)
                {
                    #region Attach all child

                    if (f is EventDiapason)
                    {
                        var range = (EventDiapason)f;

                        #region Calculate end time
                        var rangeDTStop = range.DTStop;
                        // A range with no stop time gets an end estimated from its descendants.
                        if (rangeDTStop == null)
                        {
                            var childs = f.FlatThis;
                            // Each descendant contributes a time and the latest one wins. A range
                            // gives its stop time, or its start if still open. A point event gives
                            // its TimeEvent. Anything else gives DateTime.MinValue.
                            rangeDTStop = childs.Select(
                                v =>
                                {
                                    if (v is EventDiapason)
                                    {
                                        return ((EventDiapason)v).DTStop.HasValue ? ((EventDiapason)v).DTStop.Value : ((EventDiapason)v).DTStart;
                                    }
                                    if (v is ITimeEvent)
                                    {
                                        return ((ITimeEvent)v).TimeEvent;
                                    }
                                    return DateTime.MinValue;
                                })
                                .Max();
                            // If no descendant gave a real time, the range falls back to its own
                            // start.
                            if (rangeDTStop.Value == DateTime.MinValue)
                            {
                                //Bad Data
                                rangeDTStop = range.DTStart;
                            }
                            // Adds one millisecond per entry in FlatThis, so the end lies after
                            // the last child and the range has some width. For example, a latest
                            // time of 10:00:00.000 with 4 entries gives 10:00:00.004.
                            rangeDTStop = rangeDTStop.Value.AddMilliseconds(childs.Count());
                        }
                        #endregion //Calculate end time

                        // Top-level ranges are added directly, and nested ones go under their
                        // parent range. The last argument tells the graph whether the end is real
                        // (DTStop set) or estimated.
                        if (range.Parent == null)
                        {
                            grTime.AddVisualElementTimeRange(range.DTStart, rangeDTStop.Value, range, 0, true, range.DTStop.HasValue);
                        }
                        else
                        {
                            grTime.AddVisualElementTimeRangeChild(range.Parent, range.DTStart, rangeDTStop.Value, range, 0, true, range.DTStop.HasValue);
                        }
                    }
                    #endregion //Attach all child
                    #region Attach elements
                    else if (f is TimeEventGeneric)
                    {
                        var ev = (TimeEventGeneric)f;

                        if (ev.Parent != null)
                        {
                            grTime.AddVisualElementTimeChild(ev.Parent, ev.TimeEvent, ev);
                        }
                        else
                        {
                            grTime.AddVisualElementTime(ev.TimeEvent, ev);
                        }
                    }
                    #endregion //Attach elements
                }
            }
            // Assigning Graph replaces the whole timeline in one step.
            glayout.Graph = grTime;
        }
        #endregion //private void ChangeDocument(LogsSession sessia)

        #region private void ShowWnd(IEnumerable<RecordData> records)
        /// <summary>
        /// Shows the records as read-only wrapped text in a modal window centred on the owner
        /// window. ShowDialog blocks until the window closes.
        /// </summary>
        private void ShowWnd(IEnumerable<RecordData> records)
        {
            // Each record becomes one block: the type name looked up from its code, the short
            // date, the long time followed by '.' and three-digit milliseconds, then the record
            // text. Blocks are separated by a blank line.
            var wnd = new Window()
            {
                ShowInTaskbar = false
                ,Content = new TextBox()
                {
                    IsReadOnly = true
                    ,TextWrapping = TextWrapping.Wrap
                    ,AcceptsReturn = true
                    ,VerticalScrollBarVisibility = ScrollBarVisibility.Auto
                    ,Padding = new Thickness(10)
                    ,Text = string.Join("\r\n\r\n", records.Select(
                        r => string.Format("{0}\t{1} {2}\t{3}", talog_record_type.TalogCodes.TypeByCode(r.Code).Name, r.RecTime.ToShortDateString(), string.Format("{0}.{1}", r.RecTime.ToLongTimeString(), r.RecTime.ToString("fff")), r.ToStringFormat(false, false, true)))
                        )
                }
                ,Owner = Window.GetWindow(this)
                ,WindowStartupLocation = WindowStartupLocation.CenterOwner
            };

            BrineLia.SimplesWPF.ButtonsHidder.CreateHidder(wnd);
            wnd.ShowDialog();
        }
        #endregion //private void ShowWnd(IEnumerable<RecordData> records)

        #region private void SetZoom()
        private void SetZoom()
        {
            // Converts the percentage to a factor, so a ZoomScaleProc of 150 gives 1.5 on both
            // axes.
            var zoomfixed = ZoomScaleProc / 100;
            // Unlike a RenderTransform, a LayoutTransform makes the layout measure the scaled
            // size, so the surrounding layout follows the zoom.
            glayout.LayoutTransform = new ScaleTransform(zoomfixed, zoomfixed);
            // Forces a layout pass now rather than at the next one.
            glayout.UpdateLayout();
        }
        #endregion //private void SetZoom()

        #region private void LogEnviroment_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        private void LogEnviroment_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            var env = sender as HBLogEnviroment;
            if(env != null)
            {
                // Only these three properties can change what is drawn, so all other notifications
                // are ignored.
                if(e.PropertyName == Notify.GetPropertyName(() => env.IsInitialized) ||
                   e.PropertyName == Notify.GetPropertyName(() => env.IsFilled) ||
                   e.PropertyName == Notify.GetPropertyName(() => env.CurrentSessia))
                {
                    // Both flags must be true. A session change made while loading is picked up
                    // later, when IsInitialized or IsFilled changes.
                    if (env.IsInitialized && env.IsFilled)
                    {
                        ChangeDocument(env.CurrentSessia);
                    }
                }
            }
        }
        #endregion //private void LogEnviroment_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)

        #region private void EventsControl_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        private void EventsControl_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            // The items are rebuilt on every opening, so entries from a record clicked earlier
            // never remain.
            TreeCMenu.Items.Clear();
            var fe = e.OriginalSource as FrameworkElement;

            if (fe != null)
            {
                // Only elements whose DataContext implements IRecordView with a non-null RData get
                // a menu.
                var viewinterface = fe.DataContext as IRecordView;
                if (viewinterface != null && viewinterface.RData != null)
                {
                    // The record code selects the commands: TC gets two entries, A0 gets one, and
                    // any other code gets none.
                    switch(viewinterface.RData.Code)
                    {
                        case "TC":
                            TreeCMenu.Items.Add(new MenuItem()
                            {
                                Header = "Settings Profile"
                                ,Command = new BaseCommand(x =>
                                {
                                    var record = x as RecordData;
                                    if (record != null)
                                    {
                                        // Unions the clicked record with TF records from all of
                                        // its module's modules that share its process id and
                                        // profileID, then sorts by RecTime. Union also drops
                                        // duplicates. The clicked record's Data is read as
                                        // IProfileObject.
                                        var trerecords = new RecordData[] { record }.Union(
                                            Model.Logs.LogsViewCombinator.GetRecords(record.Module.AllModules, null, null, 
                                                r =>
                                                {
                                                    var obj = r.Data as eltavio.IProfileObject;
                                                    return obj != null && r.Module.ProcessId == record.Module.ProcessId && obj.profileID == (record.Data as eltavio.IProfileObject).profileID;
                                                },
                                                null, null,
                                                "TF")
                                            ).OrderBy(r => r.RecTime);
                                        ShowWnd(trerecords);
                                    }
                                })
                                ,CommandParameter = viewinterface.RData
                            });
                            TreeCMenu.Items.Add(new MenuItem()
                            {
                                Header = "Symbol Mapping"
                                ,Command = new BaseCommand(x =>
                                {
                                    var record = x as RecordData;
                                    if (record != null)
                                    {
                                        // Searches _modules for TG and TH records with the same
                                        // process id and profileID. Unlike Settings Profile, this
                                        // result does not include the clicked record itself.
                                        var symrecords = Model.Logs.LogsViewCombinator.GetRecords(_modules, null, null,
                                            r =>
                                            {
                                                var obj = r.Data as eltavio.IProfileObject;
                                                return obj != null && r.Module.ProcessId == record.Module.ProcessId && obj.profileID == (record.Data as eltavio.IProfileObject).profileID;
                                            },
                                            null, null,
                                            "TG", "TH").OrderBy(r => r.RecTime);
                                        ShowWnd(symrecords);
                                    }
                                })
                                ,CommandParameter = viewinterface.RData
                            });
                            break;
                        case "A0":
                            TreeCMenu.Items.Add(new MenuItem()
                            {
                                Header = "Settings AutoTrading"
                                ,Command = new BaseCommand(x =>
                                {
                                    var record = x as RecordData;

                                    if (record != null)
                                    {
                                        // Matches aB records with the same process id,
                                        // m_controller_id and cmdID. The clicked record's Data is
                                        // therefore read both as IAutoTradingObject and as
                                        // IMCCommand.
                                        var atrecords = new RecordData[] { record }.Union(
                                            Model.Logs.LogsViewCombinator.GetRecords(record.Module.AllModules, null, null,
                                            r =>
                                            {
                                                var obj = r.Data as eltavio.IAutoTradingObject;
                                                return obj != null && r.Module.ProcessId == record.Module.ProcessId && obj.m_controller_id == (record.Data as eltavio.IAutoTradingObject).m_controller_id && (obj as eltavio.IMCCommand).cmdID == (record.Data as eltavio.IMCCommand).cmdID;
                                            },
                                            null, null,
                                            "aB")).OrderBy(r => r.RecTime);
                                        ShowWnd(atrecords);
                                    }
                                })
                                ,CommandParameter = viewinterface.RData
                            });
                            break;
                    }

                    // The menu is opened from code, and only when at least one item was added.
                    if (TreeCMenu.Items.Count > 0)
                    {
                        TreeCMenu.IsOpen = true;
                    }
                }
            }

            // Marked handled in every case, which suppresses any default context menu even when no
            // item was added.
            e.Handled = true;
        }
        #endregion //private void EventsControl_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        #region private void SliderGraph_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        private void SliderGraph_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            var slider = sender as Slider;
            if (slider != null && e != null)
            {
                // The lower half of the slider maps linearly to 0–100, and the upper half grows by
                // 800/half per step. With Maximum 20, half is 10, so a value of 5 gives 50, 10
                // gives 100, 11 gives 160 and 20 gives 880.
                var half = Math.Round(slider.Maximum / 2, 0);
                // Rounding only picks the branch; both formulas use the unrounded NewValue.
                var curr = Math.Round(e.NewValue, 0);

                // Sets the graph layout's own ZoomScaleProc, not this control's property.
                glayout.ZoomScaleProc = half >= curr ? 100 / half * e.NewValue : 800 / half * (e.NewValue - half + 1);
            }
        }
        #endregion //private void SliderGraph_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        #region private void Glayout_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        private void Glayout_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Without Ctrl held, the wheel event passes through untouched.
            if (ViewUtils.IsControlDown)
            {
                var sliderval = sliderGraph.Value;
                // Moves one slider step per wheel event, whatever the size of Delta.
                sliderval += e.Delta > 0 ? 1 : -1;

                // Clamps the value to the slider's range.
                if (sliderval > sliderGraph.Maximum) { sliderval = sliderGraph.Maximum; }
                else if (sliderval < sliderGraph.Minimum) { sliderval = sliderGraph.Minimum; }

                sliderGraph.Value = sliderval;
                // Handling the preview stops the wheel from also reaching elements inside the
                // layout.
                e.Handled = true;
            }
        }
        #endregion //private void Glayout_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
    }
}
