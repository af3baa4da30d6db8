// Plain stand-in for DevExpress (MVVM): behaviors attached to an element through Interaction.Behaviors.
using System.Collections.ObjectModel;
using System.Windows;

namespace DevExpress.Mvvm.UI.Interactivity;

public abstract class Behavior : DependencyObject
{
    private readonly Type _associatedType;

    protected Behavior(Type associatedType)
    {
        _associatedType = associatedType;
    }

    public DependencyObject? AssociatedObject { get; private set; }

    public bool IsAttached => AssociatedObject is not null;

    public void Attach(DependencyObject obj)
    {
        if (ReferenceEquals(obj, AssociatedObject))
        {
            return;
        }

        if (AssociatedObject is not null)
        {
            throw new InvalidOperationException("The behavior is already attached to another element.");
        }

        if (obj is not null && !_associatedType.IsInstanceOfType(obj))
        {
            throw new InvalidOperationException($"The behavior can only be attached to {_associatedType.Name}.");
        }

        AssociatedObject = obj;
        OnAttached();
    }

    public void Detach()
    {
        if (AssociatedObject is null)
        {
            return;
        }

        OnDetaching();
        AssociatedObject = null;
    }

    protected virtual void OnAttached()
    {
    }

    protected virtual void OnDetaching()
    {
    }
}

public abstract class Behavior<T> : Behavior
    where T : DependencyObject
{
    protected Behavior()
        : base(typeof(T))
    {
    }

    public new T? AssociatedObject => (T?)base.AssociatedObject;
}

/// <summary>
/// Only Add, Insert and Remove attach or detach here. Clear and replacing an item through the
/// indexer bypass InsertItem and RemoveItem, so old behaviors stay attached and new ones stay
/// unattached, whereas DevExpress's collection handles every change.
/// </summary>
public class BehaviorCollection : ObservableCollection<Behavior>
{
    internal DependencyObject? Owner { get; set; }

    protected override void InsertItem(int index, Behavior item)
    {
        base.InsertItem(index, item);
        if (Owner is not null)
        {
            item.Attach(Owner);
        }
    }

    protected override void RemoveItem(int index)
    {
        this[index].Detach();
        base.RemoveItem(index);
    }
}

public static class Interaction
{
    // Registered under another name so that XAML reaches the collection through GetBehaviors, which creates it.
    public static readonly DependencyProperty BehaviorsProperty =
        DependencyProperty.RegisterAttached("BehaviorsInternal", typeof(BehaviorCollection), typeof(Interaction), new PropertyMetadata(null));

    public static BehaviorCollection GetBehaviors(DependencyObject obj)
    {
        if (obj.GetValue(BehaviorsProperty) is not BehaviorCollection behaviors)
        {
            behaviors = new BehaviorCollection { Owner = obj };
            obj.SetValue(BehaviorsProperty, behaviors);
        }

        return behaviors;
    }
}
