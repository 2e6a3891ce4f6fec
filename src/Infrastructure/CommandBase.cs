/*
 * Maps ICommand onto typed members. The non-generic base ignores the ICommand parameter and
 * answers from the abstract CanExecuteProperty; the generic base casts the parameter to T. In
 * both, TryExecute checks before running and reports whether it ran. Derived code must call
 * RaiseCanExecuteChanged whenever the answer may change.
 */
using System;
using System.Diagnostics;
using System.Windows.Input;

namespace Dalnolio.AntiVirus.Business.AdminLauncher.Infrastructure
{
    public abstract class CommandBase : ObservableObject, ICommand
    {
        public abstract bool CanExecuteProperty { get; }

        protected abstract void Execute();

        public bool TryExecute()
        {
            if (!CanExecute())
            {
                return false;
            }

            Execute();
            return true;
        }

        public virtual void RaiseCanExecuteChanged()
        {
            // Both notifications are needed: bindings to CanExecuteProperty listen to
            // PropertyChanged, while command sources listen to CanExecuteChanged.
            RaisePropertyChanged(nameof(CanExecuteProperty));
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler? CanExecuteChanged;

        void ICommand.Execute(object? parameter)
        {
            Execute();
        }

        bool ICommand.CanExecute(object? parameter)
        {
            return CanExecute();
        }

        protected bool CanExecute()
        {
            return CanExecuteProperty;
        }
    }

    public abstract class CommandBase<T> : ICommand
    {
        [DebuggerStepThrough]
        public abstract bool CanExecute(T parameter);

        protected abstract void Execute(T parameter);

        [DebuggerStepThrough]
        bool ICommand.CanExecute(object? parameter)
        {
            // A parameter that is not a T makes this cast throw InvalidCastException.
            return CanExecute((T)parameter!);
        }

        public bool TryExecute(T parameter)
        {
            if (!CanExecute(parameter))
            {
                return false;
            }

            Execute(parameter);
            return true;
        }

        void ICommand.Execute(object? parameter)
        {
            Execute((T)parameter!);
        }

        public virtual void RaiseCanExecuteChanged()
        {
            // The generic base is not an ObservableObject, so only the event is raised here.
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler? CanExecuteChanged;
    }
}
