/*
 * Holds the name under which the JSON configuration service creates its logger.
 */
namespace QuareVel.Serialization.Json.Common.Model;

internal class SerializationJsonCommonConstants
{
    public static readonly string JsonLoggerName = "Serialization-Json-Common";
}
