/*
 * Names where firmware files are sought: the folder defaults to the relative name Firmware and the
 * file suffix to FwZ.
 */
namespace QuareVel.JALROVEX.Model.Firmwares
{
    public class FirmwareDiscoveryConfiguration
    {
        public string FirmwareFolder { get; set; }

        public string FirmwareFileSuffix { get; set; }

        public FirmwareDiscoveryConfiguration()
        {
            this.FirmwareFolder = @"Firmware";
            this.FirmwareFileSuffix = "FwZ";
        }
    }
}
