/*
 * Wraps an asynchronous delegate as an ICommand that will not start again while an earlier run is
 * still being awaited. Execute sets the busy flag, awaits the delegate and clears the flag in a
 * finally block, and each change raises CanExecuteChanged so that bound buttons disable and
 * re-enable.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace DorvoRix.Framework
{
    /// <summary>
    /// A command that runs an asynchronous method and cannot be started again until that run has
    /// finished.
    /// </summary>
    public class AsyncCommand : ICommand
    {
        private readonly Func<object, Task> execute;
        private bool isExecuting;

        public AsyncCommand(Func<Task> execute)
            : this(_ => execute())
        {
        }

        public AsyncCommand(Func<object, Task> execute)
        {
            this.execute = execute ?? throw new ArgumentNullException(nameof(execute));
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter) => !isExecuting;

        public async void Execute(object parameter)
        {
            // Execute can be called without CanExecute being checked first, so a call made during
            // a run simply returns here.
            if (isExecuting)
                return;

            SetIsExecuting(true);
            try
            {
                await execute(parameter);
            }
            finally
            {
                SetIsExecuting(false);
            }
        }

        private void SetIsExecuting(bool value)
        {
            isExecuting = value;
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
