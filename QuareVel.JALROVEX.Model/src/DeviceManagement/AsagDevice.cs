/*
 * Mutable description of one device as a single object behind many provider interfaces, so every
 * interface reads the same auto-property values. It covers identity, current user, battery,
 * storage, firmware, service and health state, manufacturer, capability flags, capacity limits,
 * patient and test counts, site, localizations, and configuration-source and synchronization
 * information. No property validates its input, derives its value from another property, or raises
 * change notifications, so whoever fills the object must keep related values consistent. The
 * constructor only gives Localizations a starting value. Every other property starts as null, 0,
 * false or its enum default.
 */
using System;
using System.Collections.Generic;
using QuareVel.JALROVEX.Model.SoftwareInformation;
using QuareVel.DataExchange.Model;
using QuareVel.Device.Communication.Model;
using QuareVel.InstrumentManagement.Contracts;
using QuareVel.InstrumentManagement.Contracts.Model;
using QuareVel.InstrumentManagement.Model;

namespace QuareVel.JALROVEX.Model.DeviceManagement
{
    #region nested type: AsagDevice

    public class AsagDevice : IClient, IDevice, IDataExchangeClient, IProvideInstrumentRegistrationInformation,
        IProvideExtendedSiteInformation, IProvideSiteInformation, IProvideSerialInformation,
        IProvideManufacturerInformation, IProvideLoginInformation, IProvideBatteryStatusInformation,
        IProvideStorageInformation, IProvideFirmwareInformation, IProvideHardwareInformation,
        IProvideCalibrationInformation, IProvideHealthInformation, IProvideDeviceConfigurationCapabilities,
        IProvidePatientAndTestSummaryInformation, IProvideLocalizationInformation,
        IProvideDeviceTrackingInformation, IProvideCommunicationSettingInformation,
        IProvideApplicationHostInformationInformation<ApplicationHostInformation>,
        IProvideConfigurationSourceInformation, IProvideDeviceInitializationInformation,
        IProvideDeviceSynchronizationCapabilities
    {
        #region construction and destruction

        public AsagDevice()
        {
            // Starts as an empty, non-null dictionary, so callers can add entries without a null
            // check. The public setter can still replace it, including with null.
            Localizations = new Dictionary<int, string>();
        }

        #endregion

        #region properties

        public string Name { get; set; }

        public Guid? ClientSignature { get; set; }

        public Guid? InstrumentId { get; set; }

        public string Serial { get; set; }

        public Guid? CurrentUserId { get; set; }

        public string CurrentUserName { get; set; }

        /// <summary>
        /// The ushort type does not limit the value to 100, and nothing here clamps it.
        /// </summary>
        public ushort BatteryLoadInPercent { get; set; }

        public bool? IsBatteryCharging { get; set; }

        public bool? IsPowerConnected { get; set; }

        public string FirmwareVersion { get; set; }

        public long FirmwareBuild { get; set; }

        public string Language { get; set; }

        public string SupportedLanguages { get; set; }

        /// <summary>
        /// The three storage figures and StorageLoadInPercent are stored separately. Nothing checks
        /// that used plus available equals total, or recomputes the percentage.
        /// </summary>
        public ulong TotalStorageInBytes { get; set; }

        public ulong UsedStorageInBytes { get; set; }

        public ulong AvailableStorageInBytes { get; set; }

        public ushort StorageLoadInPercent { get; set; }

        public DateTime? LastServiceDate { get; set; }

        public DateTime? NextServiceDate { get; set; }

        public bool? IsHealthy { get; set; }

        public string HealthInformation { get; set; }

        public string ManufacturerName { get; set; }

        public int? ManufacturerCode { get; set; }

        public int? DeviceType { get; set; }

        public bool SupportsTrackingFieldConfiguration { get; set; }

        public bool SupportsLocalFieldConfiguration { get; set; }

        public bool SupportsWorkListConcept { get; set; }

        public DeviceSupportedPatientType SupportedPatientType { get; set; }

        public bool SupportsUserLock { get; set; }

        public bool SupportsUserUnlock { get; set; }

        public bool ShouldTransferPatientTestsAndRelatedDataBack { get; set; }

        /// <summary>
        /// The Max limits are plain ints. Nothing compares them with NumberOfPatients or
        /// NumberOfTests, or rejects negative values.
        /// </summary>
        public int MaxNumberPatientFields { get; set; }

        public int MaxPatients { get; set; }

        public int MaxUsers { get; set; }

        public int MaxUserProfiles { get; set; }

        public int MaxSites { get; set; }

        public int MaxFacilities { get; set; }

        public int MaxLocationTypes { get; set; }

        public int MaxTotalPresets { get; set; }

        public int MaxAbrPresets { get; set; }

        public int MaxDpoaePresets { get; set; }

        public int MaxAssrPresets { get; set; }

        public int MaxAepsPresets { get; set; }

        public int MaxPredefinedComments { get; set; }

        public int MaxRiskIndicators { get; set; }

        public int MaxRaceTypes { get; set; }

        public bool SupportsShowTestResultAsQrCodeOnDevice { get; set; }

        public bool SupportConfigureOpenSessionConcept { get; set; }

        public int NumberOfPatients { get; set; }

        public int NumberOfTests { get; set; }

        public Guid? SiteId { get; set; }

        public string SiteName { get; set; }

        public Dictionary<int, string> Localizations { get; set; }

        public string HardwareVersion { get; set; }

        /// <summary>
        /// The value is nullable, so a missing heartbeat interval stays distinct from 0 ms.
        /// </summary>
        public int? BusyHeartBeatsInMs { get; set; }

        public bool IsEncryptionEnabled { get; set; }


        /// <summary>
        /// This property satisfies the generic IProvideApplicationHostInformationInformation
        /// interface, with ApplicationHostInformation as its type argument.
        /// </summary>
        public ApplicationHostInformation ApplicationHostInformation { get; set; }

        /// <summary>
        /// The flag and the message below are set independently, so a message can be present
        /// whatever the flag says.
        /// </summary>
        public bool IsFromSameConfigurationSource { get; set; }

        public string ConfigurationSourceVerificationMessage { get; set; }

        public DeviceSynchronizationOption DeviceSynchronizationOptions { get; set; }

        #region Device Initialization Control Properties

        /// <summary>
        /// A plain flag that starts false. Setting it has no side effects in this class.
        /// </summary>
        public bool IsInitialized { get; set; }

        #endregion

        #region Device Type Properties

        /// <summary>
        /// Nullable, so an unknown device type stays distinct from false.
        /// </summary>
        public bool? IsPathTrackWirelessDevice { get; set; }

        #endregion

        #endregion
    }

    #endregion
}
