namespace QuareVel.Device.Communication.Model;

/// <summary>
/// Each value packs the VID into the upper 16 bits and the PID into the lower 16, e.g. 0x0403_6001
/// is VID 0x0403 and PID 0x6001.
/// </summary>
public enum UsbProductIdVendorId :UInt32  {
    FtdiDefault = 0x0403_6001,                // VID = 0x403, PID = 0x6001
    Type1077DockingStation = 0x0C33_0020,     // VID = 0x0c33, PID = 0x0020, device with multiple communication paths - QDock and PDI, shares the same ClientSignature
    AlphaOaeDockingStation = 0x0C33_0021,     // VID = 0x0c33, PID = 0x0021, device with multiple communication paths - QDock and PDI, shares the same ClientSignature
}
