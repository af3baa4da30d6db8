// Plain stand-in for DevExpress (MVVM): services declared in a view that register themselves with its view model.
using System.Windows;
using System.Windows.Markup;
using DevExpress.Mvvm.UI.Interactivity;

namespace DevExpress.Mvvm.UI;

[RuntimeNameProperty("Name")]
public abstract class ServiceBase : Behavior<FrameworkElement>
{
    private ISupportServices? _registeredWith;

    public string? Name { get; set; }

    protected override void OnAttached()
    {
        base.OnAttached();
        AssociatedObject!.DataContextChanged += OnDataContextChanged;
        Register(AssociatedObject.DataContext as ISupportServices);
    }

    protected override void OnDetaching()
    {
        AssociatedObject!.DataContextChanged -= OnDataContextChanged;
        Register(null);
        base.OnDetaching();
    }

    private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e) => Register(e.NewValue as ISupportServices);

    private void Register(ISupportServices? viewModel)
    {
        _registeredWith?.ServiceContainer.UnregisterService(this);
        _registeredWith = viewModel;
        if (string.IsNullOrEmpty(Name))
        {
            viewModel?.ServiceContainer.RegisterService(this);
        }
        else
        {
            viewModel?.ServiceContainer.RegisterService(Name!, this);
        }
    }
}

public abstract class ViewServiceBase : ServiceBase
{
    public IViewLocator? ViewLocator { get; set; }

    protected object? CreateView(string? documentType, object? viewModel)
    {
        var view = documentType is null ? null : (ViewLocator ?? UI.ViewLocator.Default)?.ResolveView(documentType);
        if (view is FrameworkElement element && viewModel is not null)
        {
            element.DataContext = viewModel;
        }

        return view ?? viewModel;
    }
}

public interface IViewLocator
{
    object? ResolveView(string name);

    Type ResolveViewType(string name);

    string GetViewTypeName(Type type);
}

public static class ViewLocator
{
    /// <summary>
    /// This stays null until set, unlike DevExpress, whose Default falls back to a built-in
    /// locator. With none set, CreateView resolves no view and the window shows the view model
    /// itself.
    /// </summary>
    public static IViewLocator? Default { get; set; }
}

/// <summary>Shows a view model's view in a window of its own.</summary>
public class WindowService : ViewServiceBase, IWindowService
{
    private Window? _window;

    public string? Title { get; set; }

    public void Show(string? documentType, object? viewModel, object? parameter, object? parentViewModel)
    {
        if (viewModel is ISupportParameter supportParameter && parameter is not null)
        {
            supportParameter.Parameter = parameter;
        }

        if (viewModel is ISupportParentViewModel supportParent)
        {
            supportParent.ParentViewModel = parentViewModel ?? AssociatedObject?.DataContext;
        }

        if (_window is null)
        {
            _window = new Window { Owner = AssociatedObject is null ? null : Window.GetWindow(AssociatedObject) };
            _window.Closed += (_, _) => _window = null;
        }

        _window.Title = Title ?? string.Empty;
        _window.Content = CreateView(documentType, viewModel);
        _window.DataContext = viewModel;
        _window.Show();
    }

    public void Close() => _window?.Close();
}
