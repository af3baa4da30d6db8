// Plain stand-in for DevExpress (WPF editors): editor settings used inside bars and grid columns.
using System.Collections;
using System.Collections.ObjectModel;
using System.Windows;

namespace DevExpress.Xpf.Editors.Settings;

public class BaseEditSettings : DependencyObject
{
}

public class ComboBoxEditSettings : BaseEditSettings
{
    public bool IsTextEditable { get; set; } = true;

    public static readonly DependencyProperty ItemsSourceProperty =
        DependencyProperty.Register(nameof(ItemsSource), typeof(IEnumerable), typeof(ComboBoxEditSettings), new PropertyMetadata(null));

    public IEnumerable? ItemsSource
    {
        get => (IEnumerable?)GetValue(ItemsSourceProperty);
        set => SetValue(ItemsSourceProperty, value);
    }

    public ObservableCollection<ButtonInfo> Buttons { get; } = new();
}

public class DateEditSettings : BaseEditSettings
{
}
