using System;

namespace QuareVel.JALROVEX.Model.DeviceManagement
{
#nullable enable

    /// <summary>
    /// Module lists are nullable, so readers must handle null separately from an empty array.
    /// </summary>
    public sealed class License
    {
        public DateTime? InstallationDate { get; set; }

        /// <summary>
        /// Both licence flags default to false when the licence is newly created.
        /// </summary>
        public bool HasCommunicationLicense { get; set; }

        public bool HasModemLicense { get; set; }

        /// <summary>
        ///     Instrument ID strings (i.e. ID900) that are installed together with the key file on the device
        /// </summary>
        public string[]? InstalledModules { get; set; }

        /// <summary>
        ///     Instrument ID strings (i.e.: ID900) that are supported by the device
        /// </summary>
        /// <remarks>To get a detailed support state on a specific module use <see cref="InstalledModules"/></remarks>
        public string[]? SupportedModules { get; set; }
    }

#nullable disable
}
