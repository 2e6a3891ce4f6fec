/*
 * Untyped command built from an optional action and an optional predicate. Its CanExecuteChanged
 * is forwarded to CommandManager.RequerySuggested, so WPF re-queries it whenever the command
 * manager requeries.
 */
using System;
using System.Windows.Input;

namespace Dalnolio.AntiVirus.Business.AdminLauncher.Infrastructure;

public class DelegateCommand : ICommand
{
    private readonly Action<object?>? _executeMethod;
    private readonly Func<object?, bool>? _canExecuteMethod;


    public DelegateCommand(Action<object> executeMethod, Func<object, bool>? canExecuteMethod)
    {
        _executeMethod = executeMethod;
        _canExecuteMethod = canExecuteMethod;
    }

    public DelegateCommand(Action<object?> executeMethod)
    {
        _executeMethod = executeMethod;
    }


    public bool CanExecute(object? parameter)
    {
        return _canExecuteMethod == null || _canExecuteMethod(parameter);
    }

    public void Execute(object? parameter)
    {
        // With no action, executing does nothing.
        _executeMethod?.Invoke(parameter);
    }


    public event EventHandler? CanExecuteChanged
    {
        add
        {
            // Without a predicate CanExecute is always true, so handlers are not subscribed at
            // all.
            if (_canExecuteMethod != null)
            {
                CommandManager.RequerySuggested += value;
            }
        }
        remove
        {
            if (_canExecuteMethod != null)
            {
                CommandManager.RequerySuggested -= value;
            }
        }
    }

    public static void RaiseCanExecuteChanged()
    {
        // Static, so it requests a re-query for every command subscribed to RequerySuggested, not
        // just this one.
        CommandManager.InvalidateRequerySuggested();
    }
}
