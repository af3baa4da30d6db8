/*
 * Names four device types and groups them into two families.
 */
namespace QuareVel.DataExchange.Audble.Model;

internal static class AudbleDataKeys {
    internal static readonly string DeviceTypeEchoScreen2 = "echo-screen";
    internal static readonly string DeviceTypeEchoScreen3 = "Echo-Screen III";
    internal static readonly string DeviceTypeAlgo5 = "Algo5";
    internal static readonly string DeviceTypeAlgo3I = "A3i";

    /// <summary>
    /// These arrays come after the names because static fields initialize in textual order; if
    /// moved above the names, the arrays would hold nulls.
    /// </summary>
    internal static readonly string[] EchoScreenFamily = { DeviceTypeEchoScreen2, DeviceTypeEchoScreen3 };
    internal static readonly string[] AlgoFamily = { DeviceTypeAlgo5, DeviceTypeAlgo3I };
}
