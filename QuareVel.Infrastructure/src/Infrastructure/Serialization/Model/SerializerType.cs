/*
 * Serializer kinds; Standard is first, so it is the default value.
 */
namespace QuareVel.Infrastructure.Serialization.Model {

    public enum SerializerType {
        Standard,
        Compressed,
        DataExchange_PiecewiseMemory,
        DataExchange_Unsafe
    }
}
