namespace QuareVel.InstrumentManagement.Model
{
    using QuareVel.InstrumentManagement.Contracts.Model;

    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;

#pragma warning disable CA2227 // Collection properties should be read only
    // ReSharper disable once InconsistentNaming
    /// <summary>
    ///     Represents an instrument
    /// </summary>
    [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1309:Field names should not begin with underscore", Justification = "Nhibernate Code")]
    public class Instrument : IClient, IProvideSerialInformation, IProvideEntityWithId
    {
        /// <summary>
        ///     Gets or sets the unique identifier of the instrument
        /// </summary>
        /// <value>The id.</value>
        public virtual Guid Id { get; set; }

        /// <summary>
        ///     Gets or sets the instrument type signature
        /// </summary>
        /// <value>The instrument type signature.</value>
        public virtual Guid? ClientSignature
        {
            // ClientSignature holds no value of its own. It reads InstrumentTypeSignature, so both
            // names always return the same Guid, and a null stored through either one is seen
            // through both.
            get => this.InstrumentTypeSignature;
            // Writes pass straight to InstrumentTypeSignature. The call goes through that virtual
            // property, so a subclass or runtime proxy that overrides it also changes what this
            // alias gets and sets. Giving ClientSignature its own backing field would let the two
            // names drift apart.
            set => this.InstrumentTypeSignature = value;
        }

        /// <summary>
        ///     Gets or sets the instrument type signature
        /// </summary>
        /// <value>The instrument type signature.</value>
        public virtual Guid? InstrumentTypeSignature { get; set; }

        /// <summary>
        ///     Gets or sets the name of the instrument.
        /// </summary>
        /// <value>The name.</value>
        public virtual string Name { get; set; }

        /// <summary>
        ///     Gets or sets the description of the instrument
        /// </summary>
        /// <value>
        ///     The description.
        /// </value>
        public virtual string Description { get; set; }

        /// <summary>
        ///     Gets or sets the serial number of the instrument
        /// </summary>
        /// <value>
        ///     The serial.
        /// </value>
        public string Serial { get; set; }

        /// <summary>
        ///     The code of the instrument. This code must be unique!
        /// </summary>
        /// For EchoScreen, this code has to match the dongle serial.
        /// Our installation must fill the code with the dongle serial on installation day.
        public virtual string Code { get; set; }

        /// <summary>
        ///     Gets or sets the manufacturer of the instrument.
        /// </summary>
        /// <value>The manufacturer.</value>
        public virtual short? Manufacturer { get; set; }

        /// <summary>
        ///     Gets or sets the intended use of the instrument.
        /// </summary>
        /// <value>The intended use.</value>
        public virtual short? IntendedUse { get; set; }

        /// <summary>
        ///     Gets or sets the site id.
        /// </summary>
        /// <value>The site id.</value>
        public virtual Guid? SiteId { get; set; }

        /// <summary>
        ///     Gets or sets the facility id.
        /// </summary>
        /// <value>The facility id.</value>
        public virtual Guid? FacilityId { get; set; }

        /// <summary>
        ///     Gets or sets the location id.
        /// </summary>
        /// <value>The location id.</value>
        public virtual Guid? LocationId { get; set; }

        /// <summary>
        ///     Gets or sets the language.
        /// </summary>
        /// <value>The language.</value>
        public virtual string Language { get; set; }

        /// <summary>
        ///     Gets or sets the last connected to PC.
        /// </summary>
        /// <value>The last connected.</value>
        public virtual DateTime? LastConnected { get; set; }

        /// <summary>
        ///     Gets or sets the last document update.
        /// </summary>
        /// <value>The last document update.</value>
        public virtual DateTime? LastUpdated { get; set; }

        /// <summary>
        ///     Gets or sets the hardware version.
        /// </summary>
        /// <value>The hardware version.</value>
        public virtual string HardwareVersion { get; set; }

        /// <summary>
        ///     Gets or sets the software version.
        /// </summary>
        /// <value>The software version.</value>
        public virtual string SoftwareVersion { get; set; }

        /// <summary>
        ///     Gets or sets the firmware build number.
        /// </summary>
        /// <value>The firmware build number.</value>
        public virtual long? FirmwareBuildNumber { get; set; }

        /// <summary>
        ///     Gets or sets the name of the language pack.
        /// </summary>
        /// <value>The name of the language pack.</value>
        [Localizable(false)]
        public virtual string LanguagePackName { get; set; }

        /// <summary>
        ///     Gets or sets the date from which the client is considered inactive.
        /// </summary>
        /// <value>The inactive since.</value>
        public virtual DateTime? Inactive { get; set; }

        /// <summary>
        ///     Gets or sets the created.
        /// </summary>
        /// <value>The created.</value>
        public virtual DateTime Created { get; set; }

        /// <summary>
        ///     Gets or sets the modified.
        /// </summary>
        /// <value>The modified.</value>
        public virtual DateTime Modified { get; set; }

        /// <summary>
        ///     Gets or sets the date of the last PM
        /// </summary>
        /// <value>
        ///     The last pm.
        /// </value>
        public DateTime? LastServiceDate { get; set; }

        /// <summary>
        ///     Gets or sets the date of the next pm
        /// </summary>
        /// <value>
        ///     The next pm.
        /// </value>
        public DateTime? NextServiceDate { get; set; }

        /// <summary>
        ///     The type of the device that is used in that instrument - what impacts its behavior of the server.
        ///     This value is NULLABLE for backwards compatibility with existing DB data.
        /// </summary>
        /// <value>
        ///     The device type.
        /// </value>
        /// <remarks>
        ///     Null: The device was not configured for this field yet, because the instrument data is from an older system version which does not
        ///     support the type yet.<br />
        ///     In the newer system it works the same way, but make sure to run the database migrations!<br />
        ///     If this migration is not present, then device sync (usually) does not enable the `InstrumentDeviceType` capability which disabled
        ///     access to the settings
        ///     and can lead to unexpected behaviour.
        /// </remarks>
        public virtual int? DeviceType { get; set; }
    }
}
