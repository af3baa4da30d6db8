// Plain stand-in for DevExpress (MVVM): commands that run delegates and report whether they can run.
using System.Threading.Tasks;
using System.Windows.Input;

namespace DevExpress.Mvvm;

public interface IDelegateCommand : ICommand
{
    void RaiseCanExecuteChanged();
}

public abstract class CommandBase<T> : IDelegateCommand
{
    private readonly Func<T, bool>? _canExecute;
    private readonly bool _useCommandManager;

    protected CommandBase(Func<T, bool>? canExecute, bool? useCommandManager = null)
    {
        _canExecute = canExecute;
        _useCommandManager = useCommandManager ?? true;
    }

    private EventHandler? _canExecuteChanged;

    /// <summary>Raised by RaiseCanExecuteChanged and, unless the command was made without it, as the command manager requeries WPF's commands.</summary>
    public event EventHandler? CanExecuteChanged
    {
        add
        {
            _canExecuteChanged += value;
            if (_useCommandManager)
            {
                CommandManager.RequerySuggested += value;
            }
        }
        remove
        {
            _canExecuteChanged -= value;
            if (_useCommandManager)
            {
                CommandManager.RequerySuggested -= value;
            }
        }
    }

    public virtual bool CanExecute(T parameter) => _canExecute?.Invoke(parameter) ?? true;

    /// <summary>
    /// Handlers are called here at once, on the calling thread, even when the command manager is
    /// used. In that case DevExpress's command calls CommandManager.InvalidateRequerySuggested
    /// instead, so WPF raises the event later through the dispatcher.
    /// </summary>
    public void RaiseCanExecuteChanged() => _canExecuteChanged?.Invoke(this, EventArgs.Empty);

    bool ICommand.CanExecute(object? parameter) => CanExecute(Convert(parameter));

    void ICommand.Execute(object? parameter) => ExecuteCore(Convert(parameter));

    protected abstract void ExecuteCore(T parameter);

    private static T Convert(object? parameter) =>
        parameter is T typed ? typed : parameter is null ? default! : (T)System.Convert.ChangeType(parameter, Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T));
}

public class DelegateCommand<T> : CommandBase<T>
{
    private readonly Action<T> _execute;

    public DelegateCommand(Action<T> executeMethod)
        : this(executeMethod, null)
    {
    }

    public DelegateCommand(Action<T> executeMethod, Func<T, bool>? canExecuteMethod, bool? useCommandManager = null)
        : base(canExecuteMethod, useCommandManager)
    {
        _execute = executeMethod ?? throw new ArgumentNullException(nameof(executeMethod));
    }

    public void Execute(T parameter)
    {
        if (CanExecute(parameter))
        {
            _execute(parameter);
        }
    }

    protected override void ExecuteCore(T parameter) => Execute(parameter);
}

public class DelegateCommand : DelegateCommand<object?>
{
    public DelegateCommand(Action executeMethod)
        : this(executeMethod, null)
    {
    }

    public DelegateCommand(Action executeMethod, Func<bool>? canExecuteMethod)
        : base(_ => executeMethod(), canExecuteMethod is null ? null : _ => canExecuteMethod())
    {
        if (executeMethod is null)
        {
            throw new ArgumentNullException(nameof(executeMethod));
        }
    }

    public bool CanExecute() => CanExecute(null);

    public void Execute() => Execute(null);
}

public class AsyncCommand<T> : CommandBase<T>
{
    private readonly Func<T, Task> _execute;
    private bool _isExecuting;

    public AsyncCommand(Func<T, Task> executeMethod)
        : this(executeMethod, null)
    {
    }

    public AsyncCommand(Func<T, Task> executeMethod, Func<T, bool>? canExecuteMethod, bool? useCommandManager = null)
        : base(canExecuteMethod, useCommandManager)
    {
        _execute = executeMethod ?? throw new ArgumentNullException(nameof(executeMethod));
    }

    /// <summary>A command that is running can't be started again until it ends.</summary>
    public override bool CanExecute(T parameter) => !_isExecuting && base.CanExecute(parameter);

    public async Task ExecuteAsync(T parameter)
    {
        if (!CanExecute(parameter))
        {
            return;
        }

        _isExecuting = true;
        RaiseCanExecuteChanged();
        try
        {
            await _execute(parameter);
        }
        finally
        {
            _isExecuting = false;
            RaiseCanExecuteChanged();
        }
    }

    protected override void ExecuteCore(T parameter) => _ = ExecuteAsync(parameter);
}

public class AsyncCommand : AsyncCommand<object?>
{
    public AsyncCommand(Func<Task> executeMethod)
        : this(executeMethod, null)
    {
    }

    public AsyncCommand(Func<Task> executeMethod, Func<bool>? canExecuteMethod, bool? useCommandManager = null)
        : base(_ => executeMethod(), canExecuteMethod is null ? null : _ => canExecuteMethod(), useCommandManager)
    {
        if (executeMethod is null)
        {
            throw new ArgumentNullException(nameof(executeMethod));
        }
    }

    public bool CanExecute() => CanExecute(null);

    public Task ExecuteAsync() => ExecuteAsync(null);
}
