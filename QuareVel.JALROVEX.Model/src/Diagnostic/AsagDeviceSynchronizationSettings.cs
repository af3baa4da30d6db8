/*
 * Groups the switches and limits used for device synchronization and diagnostics. The constructor
 * turns on high-speed mode, compression and encryption. It leaves flash dumping, additional-file
 * hash computation and forced firmware updates off, and sets three numeric limits.
 */
namespace QuareVel.JALROVEX.Model.Diagnostic
{
    public class AsagDeviceSynchronizationSettings
    {
        public bool DumpConfigurationFlashData { get; set; }
        public bool DumpFullDeviceFlashData { get; set; }
        public bool UseCompression { get; set; }
        public bool UseEncryption { get; set; }
        public bool UseHighSpeedMode { get; set; }
        public bool ComputeFirmwareAdditionalFilesHash { get; set; }
        public int FlashDataWritingSpeedKBps { get; set; }
        public int MaxFlashDataWritingTimeoutMs { get; set; }
        public int CleanupByPatientIdBlockSize { get; set; }
        public bool ForceUpdateFirmware { get; set; }
        public bool ForceUpdateFirmwareAdditionalFiles { get; set; }

        /// <summary>
        /// Initial values come only from this constructor, so changing a default here changes it
        /// for every caller that creates settings with new.
        /// </summary>
        public AsagDeviceSynchronizationSettings()
        {
            this.UseHighSpeedMode = true;
            this.UseCompression = true;
            this.UseEncryption = true;
            this.DumpConfigurationFlashData = false;
            this.DumpFullDeviceFlashData = false;
            this.ComputeFirmwareAdditionalFilesHash = false;
            this.ForceUpdateFirmware = false;
            this.ForceUpdateFirmwareAdditionalFiles = false;
            this.FlashDataWritingSpeedKBps = 36;
            this.CleanupByPatientIdBlockSize = 35;
            // 120000 ms is 120 seconds, which is two minutes.
            this.MaxFlashDataWritingTimeoutMs = 120000;
        }
    }
}
