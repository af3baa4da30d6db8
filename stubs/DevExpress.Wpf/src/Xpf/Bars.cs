// Plain stand-in for DevExpress (WPF bars and ribbon): bar items and the ribbon pages that list them, built on plain WPF.
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using DevExpress.Xpf.Editors.Settings;

namespace DevExpress.Xpf.Bars
{
    public class BarItem : FrameworkContentElement
    {
        public static readonly DependencyProperty ContentProperty =
            DependencyProperty.Register(nameof(Content), typeof(object), typeof(BarItem), new PropertyMetadata(null));

        public static readonly DependencyProperty GlyphProperty =
            DependencyProperty.Register(nameof(Glyph), typeof(System.Windows.Media.ImageSource), typeof(BarItem), new PropertyMetadata(null));

        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register(nameof(Command), typeof(ICommand), typeof(BarItem), new PropertyMetadata(null));

        public static readonly DependencyProperty IsVisibleProperty =
            DependencyProperty.Register(nameof(IsVisible), typeof(bool), typeof(BarItem), new PropertyMetadata(true));

        public object? Content
        {
            get => GetValue(ContentProperty);
            set => SetValue(ContentProperty, value);
        }

        public System.Windows.Media.ImageSource? Glyph
        {
            get => (System.Windows.Media.ImageSource?)GetValue(GlyphProperty);
            set => SetValue(GlyphProperty, value);
        }

        public ICommand? Command
        {
            get => (ICommand?)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public bool IsVisible
        {
            get => (bool)GetValue(IsVisibleProperty);
            set => SetValue(IsVisibleProperty, value);
        }

        public KeyGesture? KeyGesture { get; set; }
    }

    public class BarButtonItem : BarItem
    {
        public bool ShowKeyGesture { get; set; }
    }

    public class BarStaticItem : BarItem
    {
    }

    public class BarEditItem : BarItem
    {
        public static readonly DependencyProperty EditValueProperty =
            DependencyProperty.Register(nameof(EditValue), typeof(object), typeof(BarEditItem), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public object? EditValue
        {
            get => GetValue(EditValueProperty);
            set => SetValue(EditValueProperty, value);
        }

        public BaseEditSettings? EditSettings { get; set; }

        public double EditWidth { get; set; } = double.NaN;
    }

    /// <summary>Places the bar item named <see cref="BarItemName"/>.</summary>
    public class BarItemLink : FrameworkContentElement
    {
        public string? BarItemName { get; set; }
    }

    public class BarButtonItemLink : BarItemLink
    {
    }

    public class BarStaticItemLink : BarItemLink
    {
    }

    public class BarEditItemLink : BarItemLink
    {
    }

    [ContentProperty(nameof(Child))]
    public class BarManager : Decorator
    {
        public ObservableCollection<BarItem> Items { get; } = new();
    }
}

namespace DevExpress.Xpf.Editors.Settings
{
    public class CheckEditSettings : BaseEditSettings
    {
        public object? Content { get; set; }
    }
}

namespace DevExpress.Xpf.Ribbon
{
    [ContentProperty(nameof(Items))]
    public class RibbonControl : Control
    {
        public ObservableCollection<RibbonPageCategoryBase> Items { get; } = new();

        public RibbonDefaultPageCategory? DefaultCategory
        {
            get
            {
                foreach (var item in Items)
                {
                    if (item is RibbonDefaultPageCategory category)
                    {
                        return category;
                    }
                }

                return null;
            }
        }
    }

    [ContentProperty(nameof(Pages))]
    public class RibbonPageCategoryBase : FrameworkContentElement
    {
        public ObservableCollection<RibbonPage> Pages { get; } = new();
    }

    public class RibbonDefaultPageCategory : RibbonPageCategoryBase
    {
    }

    [ContentProperty(nameof(Groups))]
    public class RibbonPage : FrameworkContentElement
    {
        public object? Caption { get; set; }

        public ObservableCollection<RibbonPageGroup> Groups { get; } = new();
    }

    [ContentProperty(nameof(Items))]
    public class RibbonPageGroup : FrameworkContentElement
    {
        public static readonly DependencyProperty IsVisibleProperty =
            DependencyProperty.Register(nameof(IsVisible), typeof(bool), typeof(RibbonPageGroup), new PropertyMetadata(true));

        public string? Caption { get; set; }

        public bool ShowCaptionButton { get; set; } = true;

        public bool HideWhenEmpty { get; set; }

        public bool IsVisible
        {
            get => (bool)GetValue(IsVisibleProperty);
            set => SetValue(IsVisibleProperty, value);
        }

        public ObservableCollection<object> Items { get; } = new();
    }

    public class RibbonStatusBarControl : Control
    {
        public ObservableCollection<object> LeftItems { get; } = new();

        public ObservableCollection<object> RightItems { get; } = new();
    }
}
