/*
 * Firmware update states numbered 0 to 3, with none available at 0 as the default.
 */
namespace QuareVel.JALROVEX.Model.Firmwares
{
    public enum FirmwareUpdateAvailability
    {
        NoFirmwareUpdateAvailable = 0,
        NewFirmwareAvailable = 1,
        UrgentFirmwareUpdateRequired = 2,
        UpdatedAdditionalContentAvailable = 3,
    }
}
