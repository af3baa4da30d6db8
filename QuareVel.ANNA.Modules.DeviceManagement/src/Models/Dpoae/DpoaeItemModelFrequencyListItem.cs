/*
 * Holds a named ushort frequency value with a checkable state wrapper. It relays that wrapper's
 * property changes as IsChecked and IsChanged notifications, so bindings refresh when the inner
 * state changes, not only when the wrapper is replaced.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using QuareVel.ANNA.UserInterface.Models;
using QuareVel.Serialization;

namespace QuareVel.ANNA.Modules.DeviceManagement.Models.Dpoae;

public class DpoaeItemModelFrequencyListItem : BindableNameValueObject<string, ushort>
{
    public DpoaeItemModelFrequencyListItem(DpoaeItemModelFrequencyListItem item)
        : this(item.Name, item.Value, item.IsChecked!)
    { }

    public DpoaeItemModelFrequencyListItem(string name, ushort value, bool isChecked)
    {
        this.Name = name;
        this.Value = value;

        IsChecked = isChecked;
    }

    /// <summary>
    /// False when no state wrapper is set.
    /// </summary>
    public bool IsChanged => IsChecked?.IsChanged ?? false;

    [DataMember]
    // ReSharper disable once MemberCanBePrivate.Global
    public StateDataType<bool>? IsChecked
    {
        get => GetProperty(() => IsChecked);
        set
        {
            // Detach from the outgoing wrapper first, so it stops raising notifications on this
            // item after being replaced.
            if (IsChecked is not null)
                IsChecked!.PropertyChanged -= OnPropertyChanged;

            SetProperty(() => IsChecked, value);
            if (IsChecked is not null)
                IsChecked!.PropertyChanged += OnPropertyChanged;

            RaisePropertyChanged(nameof(IsChanged));
        }
    }

    private void OnPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        // Only events from the current wrapper are relayed as IsChecked; IsChanged is raised for
        // any sender.
        if (ReferenceEquals(sender, IsChecked))
            RaisePropertyChanged(nameof(IsChecked));

        RaisePropertyChanged(nameof(IsChanged));
    }
}
