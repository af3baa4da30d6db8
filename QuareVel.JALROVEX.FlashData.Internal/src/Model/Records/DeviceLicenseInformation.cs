using QuareVel.DataExchange.Description;

namespace QuareVel.JALROVEX.FlashData.Internal.Model.Records
{
    /// <summary>
    /// License record; its four properties carry no column attributes, unlike the other records
    /// here.
    /// </summary>
    [DataExchangeRecord(Identifier = 0xD000)]
    internal class DeviceLicenseInformation : FlashDataRecord
    {
        /// <summary>
        /// License master record timestamp
        /// </summary>
        public uint InstalledLicenseTimestamp { get; set; }

        /// <summary>
        /// Installed modules
        /// </summary>
        public string InstalledModules { get; set; }

        /// <summary>
        /// Supported modules
        /// </summary>
        public string SupportedModules { get; set; }

        /// <summary>
        /// Basic license value
        /// </summary>
        public uint BasicLicense { get; set; }
    }
}
