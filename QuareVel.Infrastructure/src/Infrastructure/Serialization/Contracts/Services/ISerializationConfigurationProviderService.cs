/*
 * Holds serialization settings as an untyped, settable object.
 */
namespace QuareVel.Infrastructure.Serialization.Contracts.Services {
    public interface ISerializationConfigurationProviderService {
        object Settings {
            get;
            set;
        }

    }
}
