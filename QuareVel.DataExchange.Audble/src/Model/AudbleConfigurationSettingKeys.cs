/*
 * Holds four fixed signature strings, each named after one of the device types in AudbleDataKeys,
 * for use as configuration setting keys.
 */
namespace QuareVel.DataExchange.Audble.Model;

internal static class AudbleConfigurationSettingKeys
{
    public static readonly string AudbleEchoScreen2Signature = "BE72FE71-613E-409B-8C3B-6E6A43F2C5D7";
    public static readonly string AudbleEchoScreen3Signature = "4133FFB2-6D40-497A-AA98-1A66CC0C7CF0";
    public static readonly string AudbleAlgo3ISignature = "D0559DF2-2006-4B16-9F68-3AE10DD16DB3";
    public static readonly string AudbleAlgo5Signature = "EBF6F6AB-A356-4EF3-8395-204AC85D6C49";
}
