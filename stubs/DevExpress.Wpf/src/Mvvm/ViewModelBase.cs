// Plain stand-in for DevExpress (MVVM): a view model that holds services, a parameter and a parent view model.
namespace DevExpress.Mvvm;

public interface ISupportServices
{
    IServiceContainer ServiceContainer { get; }
}

public interface ISupportParameter
{
    object? Parameter { get; set; }
}

public interface ISupportParentViewModel
{
    object? ParentViewModel { get; set; }
}

public abstract class ViewModelBase : BindableBase, ISupportServices, ISupportParameter, ISupportParentViewModel
{
    private IServiceContainer? _serviceContainer;

    IServiceContainer ISupportServices.ServiceContainer => ServiceContainer;

    protected IServiceContainer ServiceContainer => _serviceContainer ??= new ServiceContainer(this);

    /// <summary>
    /// Setting the parameter here calls no change hook, unlike DevExpress, whose ViewModelBase
    /// calls OnParameterChanged.
    /// </summary>
    public object? Parameter { get; set; }

    public object? ParentViewModel { get; set; }

    protected T GetService<T>() where T : class => ServiceContainer.GetService<T>()!;

    protected T GetService<T>(string key) where T : class => ServiceContainer.GetService<T>(key)!;
}
