/*
 * Turns an entity of class T into a representation; out TRepresentation is covariant.
 */
namespace QuareVel.Infrastructure.Serialization.Contracts.Services {
    public interface IEntitySerializationProviderService<out TRepresentation> {
        object Configuration { get; set; }

        TRepresentation Serialize<T>(T entity) where T: class;
    }
}
