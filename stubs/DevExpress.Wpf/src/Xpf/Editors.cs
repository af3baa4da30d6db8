// Plain stand-in for DevExpress (WPF editors): editors that hold an edit value, built on plain WPF controls.
using System.Collections;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using DevExpress.Xpf.Editors.EditStrategy;

namespace DevExpress.Xpf.Editors;

public class BaseEdit : Control
{
    public static readonly DependencyProperty EditValueProperty =
        DependencyProperty.Register(nameof(EditValue), typeof(object), typeof(BaseEdit), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

    private EditStrategyBase? _editStrategy;

    public object? EditValue
    {
        get => GetValue(EditValueProperty);
        set => SetValue(EditValueProperty, value);
    }

    public string? NullText { get; set; }

    /// <summary>Writes the edit value to its binding source.</summary>
    public void CommitEditor(bool force = false) => GetBindingExpression(EditValueProperty)?.UpdateSource();

    protected internal EditStrategyBase EditStrategy => _editStrategy ??= CreateEditStrategy();

    protected virtual EditStrategyBase CreateEditStrategy() => new EditStrategyBase(this);
}

public class TextEditBase : BaseEdit
{
}

public class TextEdit : TextEditBase
{
}

public class ButtonEdit : TextEdit
{
}

public class PasswordBoxEdit : TextEditBase
{
}

public class PopupBaseEdit : ButtonEdit
{
}

[ContentProperty(nameof(Items))]
public class LookUpEditBase : PopupBaseEdit
{
    public static readonly DependencyProperty ItemsSourceProperty =
        DependencyProperty.Register(nameof(ItemsSource), typeof(IEnumerable), typeof(LookUpEditBase), new PropertyMetadata(null));

    public IEnumerable? ItemsSource
    {
        get => (IEnumerable?)GetValue(ItemsSourceProperty);
        set => SetValue(ItemsSourceProperty, value);
    }

    public ObservableCollection<object> Items { get; } = new();
}

public class ComboBoxEdit : LookUpEditBase
{
    protected override EditStrategyBase CreateEditStrategy() => new ComboBoxEditStrategy(this);
}

public class SearchControl : Control
{
}

/// <summary>An item of a compact filter panel.</summary>
public interface ICustomItem
{
    object EditValue { get; set; }

    object DisplayValue { get; set; }
}

public class ButtonInfo : FrameworkContentElement
{
    public GlyphKind GlyphKind { get; set; }

    public event RoutedEventHandler? Click;

    public void RaiseClick() => Click?.Invoke(this, new RoutedEventArgs());
}

public enum GlyphKind
{
    None,
    User,
    Regular,
    Cancel,
    Apply,
    Up,
    Down,
    Left,
    Right,
    Refresh,
    Search,
    Edit,
    Plus,
    Minus,
}

public enum PopupCloseMode
{
    Normal,
    Cancel,
}

public class ClosePopupEventArgs : RoutedEventArgs
{
    public ClosePopupEventArgs(PopupCloseMode closeMode, object? editValue)
    {
        CloseMode = closeMode;
        EditValue = editValue;
    }

    public PopupCloseMode CloseMode { get; }

    public object? EditValue { get; }
}
