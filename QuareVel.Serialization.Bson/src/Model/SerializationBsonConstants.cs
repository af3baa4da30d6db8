/*
 * Holds the logger name shared by both BSON serialization services.
 */
namespace QuareVel.Serialization.Bson.Model
{
    internal class SerializationBsonConstants
    {
        public static readonly string BsonLoggerName = "Serialization-Bson-NewtonSoft";
    }
}
