/*
 * Replaces OxyPlot's default mouse wiring so that a left press both selects a series and pans, and
 * a right press both selects a series and snap-tracks. Every Bind overload funnels into a BindCore
 * that appends to InputCommandBindings, so one gesture can hold several commands. HandleGesture
 * later collects all bindings equal to the incoming gesture and runs each in binding order. Mouse
 * presses reach HandleGesture only after the plot model has had the first chance and left them
 * unhandled.
 */
using System;
using System.Linq;
using OxyPlot;
using OxyPlot.Wpf;
namespace BrineLia.SimplesWPF
{
    public class Chart2DViewController : PlotController
    {
        public Chart2DViewController()
            : base()
        {
            // REPLACE DEFAULT BEHAVIORS
            (this as IController).UnbindMouseDown(OxyMouseButton.Right);
            (this as IController).UnbindMouseDown(OxyMouseButton.Left);

            (this as IController).BindMouseDown(OxyMouseButton.Right, PlotCommands.SeriesSelect);
            (this as IController).BindMouseDown(OxyMouseButton.Right, PlotCommands.SnapTrack);
            (this as IController).BindMouseDown(OxyMouseButton.Left, PlotCommands.SeriesSelect);
            (this as IController).BindMouseDown(OxyMouseButton.Left, PlotCommands.PanAt);

            // REMOVE DEFAULT OxyKey
            (this as IController).UnbindKeyDown(OxyKey.C, OxyModifierKeys.Control | OxyModifierKeys.Alt);
        }
        // OxyPlot 2.2's BindCore is not virtual: every Bind overload is sent to the one below.
        public override void Bind(OxyMouseDownGesture gesture, IViewCommand<OxyMouseDownEventArgs> command) { BindCore(gesture, command); }
        public override void Bind(OxyMouseEnterGesture gesture, IViewCommand<OxyMouseEventArgs> command) { BindCore(gesture, command); }
        public override void Bind(OxyMouseWheelGesture gesture, IViewCommand<OxyMouseWheelEventArgs> command) { BindCore(gesture, command); }
        public override void Bind(OxyTouchGesture gesture, IViewCommand<OxyTouchEventArgs> command) { BindCore(gesture, command); }
        public override void Bind(OxyKeyGesture gesture, IViewCommand<OxyKeyEventArgs> command) { BindCore(gesture, command); }

        /// <summary>
        /// Hides the base BindCore. A null command is dropped silently, and no earlier binding for
        /// the same gesture is removed, so repeated binds stack.
        /// </summary>
        protected new void BindCore(OxyInputGesture gesture, IViewCommand command)
        {
            if (command == null)
            {
                return;
            }

            this.InputCommandBindings.Add(new InputCommandBinding(gesture, command));
        }

        private InputCommandBinding[] GetCommands(OxyInputGesture gesture)
        {
            return InputCommandBindings.Where(icb => icb.Gesture.Equals(gesture)).ToArray();
        }

        public override sealed bool HandleGesture(IView view, OxyInputGesture gesture, OxyInputEventArgs args)
        {
            var commands = GetCommands(gesture);

            // The result is true only if every matching command reports handled; with no binding
            // for the gesture the loop never runs and true is still returned.
            bool success = true;
            foreach (var ic in commands)
            {
                bool isHandled = HandleCommand(ic.Command, view, args);
                if (isHandled == false)
                    success = false;
            }

            return success;
        }

        public override bool HandleMouseDown(IView view, OxyMouseDownEventArgs args)
        {
            lock (this.GetSyncRoot(view))
            {
                if (view.ActualModel != null)
                {
                    view.ActualModel.HandleMouseDown(this, args);
                    // If the model marked the press handled, bound commands are skipped; otherwise
                    // the gesture built below carries button, modifiers and click count for the
                    // lookup in GetCommands.
                    if (args.Handled)
                    {
                        return true;
                    }
                }

                return this.HandleGesture(view, new OxyMouseDownGesture(args.ChangedButton, args.ModifierKeys, args.ClickCount), args);
            }
        }

    }
}
