// Plain stand-in for DevExpress (MVVM): a property bag that raises PropertyChanged when a value changes.
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace DevExpress.Mvvm;

public abstract class BindableBase : INotifyPropertyChanged
{
    private readonly Dictionary<string, object?> _values = new();

    public event PropertyChangedEventHandler? PropertyChanged;

    public static string GetPropertyName<T>(Expression<Func<T>> expression)
    {
        var body = expression.Body is UnaryExpression unary ? unary.Operand : expression.Body;
        return body is MemberExpression member ? member.Member.Name : throw new ArgumentException("The expression does not name a property.", nameof(expression));
    }

    protected T GetProperty<T>(Expression<Func<T>> expression) => GetValue<T>(GetPropertyName(expression));

    protected bool SetProperty<T>(Expression<Func<T>> expression, T value) => SetValue(value, GetPropertyName(expression));

    protected bool SetProperty<T>(ref T storage, T value, string propertyName)
    {
        if (EqualityComparer<T>.Default.Equals(storage, value))
        {
            return false;
        }

        storage = value;
        RaisePropertyChanged(propertyName);
        return true;
    }

    protected T GetValue<T>([CallerMemberName] string propertyName = "") =>
        _values.TryGetValue(propertyName, out var value) && value is T typed ? typed : default!;

    protected bool SetValue<T>(T value, [CallerMemberName] string propertyName = "")
    {
        if (_values.TryGetValue(propertyName, out var old) ? Equals(old, value) : EqualityComparer<T>.Default.Equals(default!, value))
        {
            return false;
        }

        _values[propertyName] = value;
        RaisePropertyChanged(propertyName);
        return true;
    }

    protected bool SetValue<T>(ref T storage, T value, [CallerMemberName] string propertyName = "") => SetProperty(ref storage, value, propertyName);

    protected void RaisePropertyChanged([CallerMemberName] string propertyName = "") => OnPropertyChanged(new PropertyChangedEventArgs(propertyName));

    protected void RaisePropertyChanged<T>(Expression<Func<T>> expression) => RaisePropertyChanged(GetPropertyName(expression));

    protected void RaisePropertiesChanged(params string[] propertyNames)
    {
        foreach (var propertyName in propertyNames)
        {
            RaisePropertyChanged(propertyName);
        }
    }

    protected virtual void OnPropertyChanged(PropertyChangedEventArgs e) => PropertyChanged?.Invoke(this, e);
}
