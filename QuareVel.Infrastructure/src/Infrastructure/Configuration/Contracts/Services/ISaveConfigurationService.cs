/*
 * Saves a configuration of type T; in T makes it contravariant, so a saver for a base type also
 * accepts derived ones.
 */
namespace QuareVel.Infrastructure.Configuration.Contracts.Services {


    public interface ISaveConfigurationService<in T>
    {
        void Save(T configuration);
    }
}
