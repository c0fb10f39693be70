using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace GARVEREN.App.Utils
{
    /// <summary>
    /// Command for async or sync delegates. Always executable, and CanExecuteChanged is never
    /// raised here.
    /// </summary>
    public class DelegateCommand : ICommand
    {
        /// <summary>
        /// Define the method to be called in the ICommand.Execute implementation
        /// </summary>
        private readonly Func<Task> _action;

        public DelegateCommand(Func<Task> action)
        {
            _action = action;
        }

        public DelegateCommand(Action action)
        {
            // Wraps a synchronous action so both constructors store the same Func<Task> shape.
            _action = () =>
            {
                action.Invoke();
                // Return a completed task
                return Task.CompletedTask;
            };
        }

        /// <summary>
        /// ICommand.Execute implementation
        /// </summary>
        /// <param name="parameter"></param>
        public async void Execute(object parameter)
        {
            // The returned task is awaited in an async void method, so Execute returns once the
            // delegate's task first yields, and any failure is raised on the calling context.
            await _action.Invoke();
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public event EventHandler CanExecuteChanged;
    }
}
