/*
 * Wraps delegates as a WPF ICommand. Both constructors lead to one Action<object>, CanExecute asks
 * the optional predicate, and change notices come through CommandManager.RequerySuggested, so the
 * command never raises them itself.
 */
using System;
using System.Windows.Input;

namespace BrineLia
{
    /// <summary>An ICommand over a delegate, with an optional can-execute test.</summary>
    public class BaseCommand : ICommand
    {
        private readonly Action<object> _execute;
        private readonly Func<bool> _canExecute;

        /// <summary>
        /// The parameterless action is adapted by discarding the command parameter.
        /// </summary>
        public BaseCommand(Action execute, Func<bool> canExecute = null)
            : this(_ => execute(), canExecute)
        {
        }

        /// <summary>The command parameter is handed to the action.</summary>
        public BaseCommand(Action<object> execute, Func<bool> canExecute = null)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _canExecute = canExecute;
        }

        /// <summary>
        /// Handlers are forwarded to CommandManager, so WPF asks CanExecute again on each requery
        /// it suggests.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            return _canExecute == null || _canExecute();
        }

        public void Execute(object parameter)
        {
            _execute(parameter);
        }
    }
}
