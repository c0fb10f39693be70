/*
 * Wraps a delegate as a WPF command, casting the command parameter to T before passing it to the
 * execute delegate and the optional can-execute delegate. CanExecuteChanged subscriptions are
 * forwarded to CommandManager.RequerySuggested, so WPF re-queries CanExecute on its own.
 */
using System;
using System.Windows.Input;

namespace GARVEREN.App.Utils
{
    public class RelayCommand<T> : ICommand
    {
        private readonly Action<T> _execute;
        private readonly Predicate<T> _canExecute;
        /// <summary>
        /// Chains to the two-argument constructor with no predicate.
        /// </summary>
        public RelayCommand(Action<T> execute) : this(execute, null)
        {
            _execute = execute;
        }

        public RelayCommand(Action<T> execute, Predicate<T> canExecute)
        {
            if (execute == null)
                throw new ArgumentNullException("execute");
            _execute = execute;
            _canExecute = canExecute;
        }

        public bool CanExecute(object parameter)
        {
            // Without a predicate the command is always enabled.
            return _canExecute == null || _canExecute((T)parameter);
        }
        public event EventHandler CanExecuteChanged 
        { 
            add
            {
                CommandManager.RequerySuggested += value;
            }
            remove 
            {
                CommandManager.RequerySuggested -= value; 
            }
        }
        public void Execute(object parameter)
        {
            _execute((T)parameter);
        }
    }

}
