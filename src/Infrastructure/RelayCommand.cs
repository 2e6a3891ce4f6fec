/*
 * Synchronous commands that run a delegate directly and keep no running state. The optional
 * predicate is evaluated on every query, and nothing raises CanExecuteChanged automatically, so
 * callers invoke RaiseCanExecuteChanged when its inputs change. The generic class passes the
 * command parameter to both delegates.
 */
using System;
using System.Diagnostics;

namespace Dalnolio.AntiVirus.Business.AdminLauncher.Infrastructure
{
    public class RelayCommand : CommandBase
    {
        private readonly Action _execute;
        private readonly Func<bool> _canExecute;
        public RelayCommand(Action execute) : this(execute, null)
        {
        }

        public RelayCommand(Action execute, Func<bool> canExecute)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _canExecute = canExecute;
        }

        protected override void Execute()
        {
            _execute();
        }

        /// <summary>
        /// A null predicate means the command is always enabled.
        /// </summary>
        public override bool CanExecuteProperty => _canExecute == null || _canExecute();
    }

    public class RelayCommand<T> : CommandBase<T>
    {
        private readonly Action<T?> _execute;
        private readonly Predicate<T>? _canExecute;


        public RelayCommand(Action<T> execute) : this(execute, null)
        {
        }

        public RelayCommand(Action<T?> execute, Predicate<T>? canExecute)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _canExecute = canExecute;
        }

        [DebuggerStepThrough]
        public override bool CanExecute(T? parameter)
        {
            // Same rule for the generic form; the parameter is passed on unchanged, possibly null.
            return _canExecute == null || _canExecute(parameter);
        }

        protected override void Execute(T? parameter)
        {
            _execute(parameter);
        }
    }
}
