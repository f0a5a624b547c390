using System.Windows.Input;

namespace Zalrivio.App.Registration.Tool.Native.Helper;

/// <summary>
/// Wraps parameterless delegates as an ICommand for WPF bindings. It ignores the command parameter
/// and treats a missing canExecute delegate as always enabled.
/// </summary>
public class RelayCommand : ICommand
{
    private readonly Action _execute;
    private readonly Func<bool>? _canExecute;

    public RelayCommand(Action execute, Func<bool>? canExecute = null)
    {
        _execute = execute ?? throw new ArgumentNullException(nameof(execute));
        _canExecute = canExecute;
    }

    public event EventHandler? CanExecuteChanged
    {
        // Subscribers go to CommandManager.RequerySuggested, so WPF re-evaluates CanExecute after
        // input events without the command raising anything itself.
        add { CommandManager.RequerySuggested += value; }
        remove { CommandManager.RequerySuggested -= value; }
    }

    public bool CanExecute(object? parameter)
    {
        return _canExecute == null || _canExecute();
    }

    public void Execute(object? parameter)
    {
        _execute();
    }
}
