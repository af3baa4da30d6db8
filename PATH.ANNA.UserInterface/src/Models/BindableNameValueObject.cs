/*
 * Generic name/value pair whose two properties are stored through DevExpress BindableBase, so
 * setting either one raises PropertyChanged when the value differs. ToString gives the name's
 * text, or null when Name is null.
 */
using System.Diagnostics;

namespace QuareVel.ANNA.UserInterface.Models;

[DebuggerDisplay("{Name}/{Value}")]
public class BindableNameValueObject<TName, TValue> : DevExpress.Mvvm.BindableBase
{
    public TName Name
    {
        get => GetProperty(() => Name);
        set => SetProperty(() => Name, value);
    }

    public TValue Value
    {
        get => GetProperty(() => Value);
        set => SetProperty(() => Value, value);
    }

    public BindableNameValueObject() : base()
    {
    }

    public BindableNameValueObject(TName name, TValue value) : this()
    {
        Name = name;
        Value = value;
    }

    public override string ToString()
    {
        return Name?.ToString();
    }
}
