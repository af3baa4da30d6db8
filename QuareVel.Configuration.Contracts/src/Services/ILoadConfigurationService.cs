/*
 * Covariant contract whose Load returns a configuration object of reference type.
 */
namespace QuareVel.Configuration.Contracts.Services;

public interface ILoadConfigurationService<out T>
    where T : class
{
    T Load();
}
