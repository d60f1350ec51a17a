/*
 * Declares the Show3D routed UI command as a shared static field that WPF command bindings can
 * reference.
 */
using System.Windows.Input;

namespace ORV
{
    class Commands
    {
        public static readonly RoutedUICommand Show3D = new RoutedUICommand
                (
                        "Show int 3D Visualizer",
                        "Show3D",
                        typeof(Commands)
                );

        public Commands()
        {
        }
    }
}
