/*
 * Turns a representation into an object of class T; in TRepresentation is contravariant, and
 * Configuration is an untyped object.
 */
namespace QuareVel.Infrastructure.Serialization.Contracts.Services {
    public interface IEntityDeserializationProviderService<in TRepresentation> {
        object Configuration { get; set; }

        T Deserialize<T>(TRepresentation representation) where T: class;
    }
}
