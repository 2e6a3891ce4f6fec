/*
 * Runs a task-returning delegate as a command that refuses to run again while its task is pending.
 * Execute sets IsRunning, awaits the task and clears IsRunning in a finally block, and each change
 * raises CanExecuteChanged. The CanExecute checks combine !IsRunning with the optional predicate.
 * The generic class passes its parameter to both delegates.
 */
using System;
using System.Threading.Tasks;

namespace Dalnolio.AntiVirus.Business.AdminLauncher.Infrastructure
{
    public class AsyncRelayCommand : CommandBase
    {
        private readonly Func<Task> _execute;
        private readonly Func<bool> _canExecute;
        private bool _isRunning;

        public AsyncRelayCommand(Func<Task> execute, Func<bool> canExecute = null)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _canExecute = canExecute;
        }

        public bool IsRunning
        {
            get => _isRunning;
            private set
            {
                _isRunning = value;
                RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// As async void, the delegate's synchronous part runs before IsRunning is set. If the task
        /// faults, its exception surfaces on the captured synchronization context after IsRunning
        /// is cleared, not to the caller.
        /// </summary>
        protected override async void Execute()
        {
            var task = _execute();
            // A null task leaves IsRunning false, so the command stays enabled.
            if (task != null)
            {
                IsRunning = true;
                try
                {
                    // ConfigureAwait(true) resumes on the captured context, so the notifications
                    // from the finally block are raised there too.
                    await task.ConfigureAwait(true);
                }
                finally
                {
                    IsRunning = false;
                }
            }
        }

        public override bool CanExecuteProperty => !IsRunning && (_canExecute == null || _canExecute());
    }


    public class AsyncRelayCommand<TParameter> : CommandBase<TParameter>
    {
        private readonly Func<TParameter, Task> _execute;
        private readonly Predicate<TParameter> _canExecute;
        private bool _isRunning;

        public AsyncRelayCommand(Func<TParameter, Task> execute, Predicate<TParameter> canExecute = null)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _canExecute = canExecute;
        }

        public bool IsRunning
        {
            get => _isRunning;
            private set
            {
                _isRunning = value;
                RaiseCanExecuteChanged();
            }
        }

        public override bool CanExecute(TParameter? parameter)
        {
            return !IsRunning && (_canExecute == null || _canExecute(parameter));
        }

        protected override async void Execute(TParameter? parameter)
        {
            var task = _execute(parameter);
            if (task != null)
            {
                IsRunning = true;
                try
                {
                    await task.ConfigureAwait(true);
                }
                finally
                {
                    IsRunning = false;
                }
            }
        }
    }
}
