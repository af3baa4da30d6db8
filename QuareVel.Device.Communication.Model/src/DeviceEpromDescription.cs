/*
 * Holds the description strings for four device models as public static string fields.
 */
namespace QuareVel.Device.Communication.Model;

public static class DeviceEpromDescription {
    public static string Algo3I =  "Zalrorio Algo3i";
    public static string Algo7I =  "Zalrorio Algo7i";
    public static string SentieroDesktop = "Sentiero Desktop";
    public static string QScreen = "QDock";
}
