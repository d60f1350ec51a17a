/*
 * Declares a static routed UI command for resetting charts; its owner type is Commands.
 */
using System.Windows.Input;

namespace ORV {
    class Chart2DCommands {
        public Chart2DCommands() { }

        public static readonly RoutedUICommand ResetCharts = new RoutedUICommand(
            "Reset charts",
            "ResetCharts",
            typeof(Commands));
    }
}
