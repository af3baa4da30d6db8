/*
 * Extends the name/value pair with a notifying IsEnabled flag. The two-argument constructor leaves
 * it at its default of false, and only the three-argument one sets it.
 */
using System.Diagnostics;

namespace QuareVel.ANNA.UserInterface.Models;

[DebuggerDisplay("{Name}/{Value}/{IsEnabled}")]
public class EnableableBindableNameValueObject<TName, TValue> : BindableNameValueObject<TName, TValue>
{
    public bool IsEnabled
    {
        get => GetProperty(() => IsEnabled);
        set => SetProperty(() => IsEnabled, value);
    }

    public EnableableBindableNameValueObject() : base()
    {
    }

    public EnableableBindableNameValueObject(TName name, TValue value) : base(name, value)
    {
    }

    public EnableableBindableNameValueObject(TName name, TValue value, bool isEnabled) : base(name, value)
    {
        IsEnabled = isEnabled;
    }
}
