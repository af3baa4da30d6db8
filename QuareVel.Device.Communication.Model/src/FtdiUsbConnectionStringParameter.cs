using QuareVel.Device.Communication.Model.TransportLayer.CommunicationLayer;

namespace QuareVel.Device.Communication.Model;

//
// A static class for all possible connection string parameters used for FTDI device connection setup.
//
public static class FtdiUsbConnectionStringParameter {
    /// <summary>
    /// Built from the FTDI channel GUID, so it holds that GUID in its default string form:
    /// lowercase hex with hyphens.
    /// </summary>
    public static string FtdiTypeSignature = $"{CommunicationChannelTypeSignatures.CommunicationChannelTypeFtdiUsb}";

    /// <summary>
    /// These are only key names. Renaming one breaks any connection string that already carries the
    /// old key.
    /// </summary>
    public static string UsbVidPid = "UsbVidPid";
    public static string UsbLocationId = "UsbLocationId";
    public static string DefaultSpeed = "DefaultSpeed";
    public static string MaxSpeed = "MaxSpeed";
    /// <summary>
    /// This key and AlsoKnownAs are separate keys, so one must not be read in place of the other.
    /// </summary>
    public static string InternalDeviceId = "InternalDeviceId"; // previously know as client signature
    public static string AlsoKnownAs = "AlsoKnownAs";
    public static string DeviceControlOptions = "DeviceControlOptions";

    // USB serial number
    public static string SerialNumber = "SerialNumber";

    public static string EpromDescription = "EpromDescription"; // Used for Algo3i. QDock and QPlug. Becomes "QDock USB",  "QPlug red USB", ...
    public static string DockingStationVersion = "DockingStationVersion";
}
