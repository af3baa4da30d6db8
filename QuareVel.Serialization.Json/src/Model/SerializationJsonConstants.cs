namespace QuareVel.Serialization.Json.Model;
/// <summary>
/// Definition von JSON-Logger Cops.
/// </summary>
internal class SerializationJsonConstants
{
    /// <summary>
    /// Name von JSON-Logger.
    /// </summary>
    public static readonly string JsonLoggerName = "Serialization-Json-NewtonSoft";
}
