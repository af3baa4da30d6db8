/*
 * Loads a configuration of class type T; out T makes it covariant.
 */
namespace QuareVel.Infrastructure.Configuration.Contracts.Services {

    public interface ILoadConfigurationService<out T>
        where T: class {

        T Load();
    }
}
