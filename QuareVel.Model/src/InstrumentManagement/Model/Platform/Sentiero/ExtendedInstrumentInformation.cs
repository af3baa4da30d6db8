namespace QuareVel.InstrumentManagement.Model.Platform.Sentiero;

/// <summary>
/// The state a device reports about itself: identity, language, storage, battery and health.
/// </summary>
public class ExtendedInstrumentInformation
{
    public string Name { get; set; }

    public string SerialNumber { get; set; }

    /// <summary>The device type code; null when the device did not report one.</summary>
    public ushort? DeviceType { get; set; }

    public long FirmwareBuildNumber { get; set; }

    public string Language { get; set; }

    public string LanguagePackName { get; set; }

    public ulong UsedStorage { get; set; }

    public ulong TotalStorage { get; set; }

    public uint BatteryState { get; set; }

    public HealthStatus InstrumentStatus { get; set; }
}
