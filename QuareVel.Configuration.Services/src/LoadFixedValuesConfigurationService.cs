using QuareVel.Configuration.Contracts.Services;

namespace QuareVel.Configuration.Services;

/// <summary>
/// This implementation returns a specific instance of the configuration
/// class, rather than loading one.
/// </summary>
public class LoadFixedValuesConfigurationService<T> : ILoadConfigurationService<T>
    where T : class, new() {
    private readonly T _instance;

    /// <summary>
    /// The object is stored as given, not copied or checked for null.
    /// </summary>
    public LoadFixedValuesConfigurationService(T configuration) {
        _instance = configuration;
    }

    /// <summary>
    /// Every call returns the same instance passed to the constructor, so changes made by one
    /// caller are seen by all later callers.
    /// </summary>
    public T Load() {
        return _instance;
    }
}
