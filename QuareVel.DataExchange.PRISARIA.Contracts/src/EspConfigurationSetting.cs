using System;

namespace QuareVel.DataExchange.PRISARIA.Contracts.Model;

    /// <summary>
    /// Configuration settings for the connection to the ESP endpoint
    /// </summary>
    public class EspConfigurationSetting
    {
        /// <summary>
        /// Manufacturer id
        /// </summary>
        public string ManufacturerId { get; set; } = null!;

        /// <summary>
        /// First two digits of serial number
        /// </summary>
        public string HomeSite { get; set; } = null!;

        /// <summary>
        /// Address of ESP endpoint. Format http://192.168.100.5:1002/ where 192.168.100.5 is IP and 1002 the port
        /// </summary>
        public string EspRemoteAddress { get; set; } = null!;

        /// <summary>
        /// Default user profile used in actions related with ESP. If no specific user profile is used
        /// </summary>
        public Guid DefaultUserProfileId { get; set; }

    }
