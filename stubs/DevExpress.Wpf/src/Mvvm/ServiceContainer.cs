// Plain stand-in for DevExpress (MVVM): keeps services by type and key, asking the parent view model's container when it holds none.
using System.Collections.Generic;
using System.Linq;

namespace DevExpress.Mvvm;

public interface IServiceContainer
{
    void RegisterService(object service);

    void RegisterService(string key, object service);

    void UnregisterService(object service);

    T? GetService<T>() where T : class;

    T? GetService<T>(string key) where T : class;
}

public class ServiceContainer : IServiceContainer
{
    private readonly object? _owner;
    private readonly List<(string? Key, object Service)> _services = new();

    public ServiceContainer(object? owner)
    {
        _owner = owner;
    }

    public void RegisterService(object service) => Add(null, service);

    public void RegisterService(string key, object service) => Add(key, service);

    public void UnregisterService(object service) => _services.RemoveAll(entry => ReferenceEquals(entry.Service, service));

    /// <summary>The service of that type registered last, without regard to its key.</summary>
    public T? GetService<T>() where T : class =>
        _services.LastOrDefault(entry => entry.Service is T).Service as T ?? ParentContainer?.GetService<T>();

    public T? GetService<T>(string key) where T : class =>
        _services.LastOrDefault(entry => entry.Service is T && entry.Key == key).Service as T ?? ParentContainer?.GetService<T>(key);

    private IServiceContainer? ParentContainer =>
        _owner is ISupportParentViewModel { ParentViewModel: ISupportServices parent } && !ReferenceEquals(parent, _owner) ? parent.ServiceContainer : null;

    private void Add(string? key, object service)
    {
        if (service is null)
        {
            throw new ArgumentNullException(nameof(service));
        }

        _services.RemoveAll(entry => ReferenceEquals(entry.Service, service));
        _services.Add((key, service));
    }
}
