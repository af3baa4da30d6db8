/*
 * Builds AsagDevice models from device information flash records. Most fields are copied, with
 * unit and type conversions, and others are derived: storage and battery percentages, power and
 * health flags, the manufacturer, and per-type capability limits. The public Convert walks the
 * input and passes each record to the private overload, which does all the mapping. Three injected
 * services are called during that mapping: the firmware culture converter turns language names
 * into culture codes, the application host converter builds host information, and the capabilities
 * provider supplies limits for the instrument type. No state is kept between records.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using QuareVel.JALROVEX.DeviceServices.Contracts.DeviceManagement;
using QuareVel.JALROVEX.Model.DeviceManagement;
using QuareVel.JALROVEX.Model.FlashDataRecords.DeviceManagement;
using QuareVel.JALROVEX.Services.Contracts.DeviceManagement;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.DeviceManagement;
using QuareVel.JALROVEX.Services.Resources;
using QuareVel.InstrumentManagement.Model;

namespace QuareVel.JALROVEX.Services.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.DeviceManagement
{
    /// <summary>
    ///     ASIO service for converting device information flash record medical ASAG instrument.
    /// </summary>
    internal class DeviceInformationConverterService : IConvertDeviceInformationService
    {
        /// <summary>
        ///     The firmware culture converter service.
        /// </summary>
        private readonly IConvertFirmwareCultureService _firmwareCultureConverterService;

        /// <summary>
        ///     The ASAG device group provider service.
        /// </summary>
        private readonly IProvideAsagInstrumentTypeService _asagDeviceGroupProviderService;

        /// <summary>
        ///     The application host information converter service.
        /// </summary>
        private readonly IConvertApplicationHostInformationService _applicationHostInformationConverterService;

        /// <summary>
        ///     The device capabilities service.
        /// </summary>
        private readonly IProvideDeviceCapabilitiesService _deviceCapabilitiesService;

        /// <summary>
        ///     Initializes a new instance of the <see cref="DeviceInformationConverterService" /> class.
        /// </summary>
        /// <param name="firmwareCultureConverterService">The firmware culture converter service.</param>
        /// <param name="asagDeviceGroupProviderService">The ASAG device group provider service.</param>
        /// <param name="applicationHostInformationConverterService">The application host information converter service.</param>
        /// <param name="deviceCapabilitiesService">The device capabilities service.</param>
        /// <exception cref="ArgumentNullException">
        ///     firmwareCultureConverterService
        ///     or
        ///     asagDeviceGroupProviderService
        ///     or
        ///     applicationHostInformationConverterService
        ///     or
        ///     deviceCapabilitiesService
        /// </exception>
        public DeviceInformationConverterService(
            IConvertFirmwareCultureService firmwareCultureConverterService,
            IProvideAsagInstrumentTypeService asagDeviceGroupProviderService,
            IConvertApplicationHostInformationService applicationHostInformationConverterService,
            IProvideDeviceCapabilitiesService deviceCapabilitiesService)
        {
            // Each dependency is checked for null at construction, so a missing service fails here
            // with ArgumentNullException naming its parameter rather than later inside Convert.
            _firmwareCultureConverterService = firmwareCultureConverterService
                                               ?? throw new ArgumentNullException(
                                                   nameof(firmwareCultureConverterService));
            _asagDeviceGroupProviderService = asagDeviceGroupProviderService
                                              ?? throw new ArgumentNullException(
                                                  nameof(asagDeviceGroupProviderService));
            _applicationHostInformationConverterService = applicationHostInformationConverterService
                                                          ?? throw new ArgumentNullException(
                                                              nameof(
                                                                  applicationHostInformationConverterService));
            _deviceCapabilitiesService = deviceCapabilitiesService
                                         ?? throw new ArgumentNullException(nameof(deviceCapabilitiesService));
        }

        /// <summary>
        ///     Convert to medical instrument data model.
        /// </summary>
        /// <param name="deviceInformation">
        ///     Device information <see cref="DeviceInformationFlashRecord" /> to convert
        ///     ignored.
        /// </param>
        /// <returns>Medical ASAG instrument data model <see cref="AsagDevice" />.</returns>
        /// <exception cref="ArgumentNullException">deviceInformationFlashRecord</exception>
        public IEnumerable<AsagDevice> Convert(IEnumerable<DeviceInformationFlashRecord> deviceInformation)
        {
            // A ConcurrentBag does not keep insertion order, so callers should not rely on the
            // returned array following the order of the input records.
            var asagDevices = new ConcurrentBag<AsagDevice>();
            // A null input sequence fails as soon as enumeration starts. A null element makes the
            // private overload throw ArgumentNullException, which ends the whole call without
            // returning the devices already converted.
            foreach (var device in deviceInformation)
            {
                var asagDevice = Convert(device);

                if (asagDevice != null)
                {
                    asagDevices.Add(asagDevice);
                }
            }

            // ToArray materializes the results once, so enumerating the returned value again does
            // not repeat any conversion.
            return asagDevices.ToArray();
        }

        /// <summary>
        ///     Convert to medical instrument data model.
        /// </summary>
        /// <param name="deviceInformationFlashRecord">
        ///     Device information <see cref="DeviceInformationFlashRecord" /> to convert
        ///     ignored.
        /// </param>
        /// <returns>Medical ASAG instrument data model <see cref="AsagDevice" />.</returns>
        /// <exception cref="ArgumentNullException">deviceInformationFlashRecord</exception>
        private AsagDevice Convert(DeviceInformationFlashRecord deviceInformationFlashRecord)
        {
            // Every later step dereferences the record, so null is rejected before any mapping
            // starts.
            if (deviceInformationFlashRecord == null)
            {
                throw new ArgumentNullException(nameof(deviceInformationFlashRecord));
            }

            // Serial and HardwareVersion go through interpolation, so a null source becomes an
            // empty string rather than null. The busy period comes in seconds and is kept in
            // milliseconds. Encryption counts as enabled only when the mode is exactly 1; null or
            // any other value gives false.
            var asagDevice = new AsagDevice
                             {
                                 Name = deviceInformationFlashRecord.Name,
                                 Serial = $"{deviceInformationFlashRecord.SerialNumber}",
                                 DeviceType = deviceInformationFlashRecord.InstrumentType,
                                 FirmwareVersion = deviceInformationFlashRecord.FirmwareRevision,
                                 FirmwareBuild = deviceInformationFlashRecord.FirmwareBuildNumber,
                                 HardwareVersion = $"{deviceInformationFlashRecord.HardwareVersion}",
                                 BusyHeartBeatsInMs =
                                     deviceInformationFlashRecord.BusyHeartBeatInSeconds == null
                                         ? (int?)null
                                         : (int)deviceInformationFlashRecord.BusyHeartBeatInSeconds * 1000,
                                 IsEncryptionEnabled = (deviceInformationFlashRecord.EncryptionMode == null
                                                            ? (int?)null
                                                            : (int)deviceInformationFlashRecord.EncryptionMode) == 1,
                                 SupportedPatientType =
                                     default(DeviceSupportedPatientType) /* Not part of 4.2.x dataset, so cannot be set with current implementation */,
                                 Language = deviceInformationFlashRecord.InstrumentLanguage
                             };

            // The null-conditional test compared with true treats a missing list and an empty list
            // alike, and in both cases Localizations and SupportedLanguages keep the values the
            // new AsagDevice starts with.
            if (deviceInformationFlashRecord.SupportedLanguages?.Any() == true)
            {
                var supportedLanguages = new Dictionary<int, string>();
                foreach (var language in deviceInformationFlashRecord.SupportedLanguages)
                {
                    // Entries with an empty language name are skipped, and so are names the
                    // firmware culture converter maps to no culture code. The resulting dictionary
                    // can therefore be shorter than the source, or even empty.
                    if (!string.IsNullOrEmpty(language.Value))
                    {
                        var cultureCode =
                            _firmwareCultureConverterService.GetCultureCode(language.Value);
                        if (!string.IsNullOrEmpty(cultureCode))
                        {
                            // Dictionary.Add throws ArgumentException if the same key arrives
                            // twice.
                            supportedLanguages.Add(language.Key, cultureCode);
                        }
                    }
                }

                asagDevice.Localizations = supportedLanguages;
                // The culture codes are joined with a comma and a space, so entries 1 with en-US
                // and 2 with de-DE give "en-US, de-DE". If every entry was dropped, the result is
                // an empty string.
                asagDevice.SupportedLanguages = string.Join(", ", asagDevice.Localizations.Values);
            }

            // Storage values are set only when total memory is positive and at least the used
            // memory. This keeps the division below away from zero and the ratio within 0 to 1.
            // Otherwise all four storage properties keep the values the new AsagDevice starts
            // with.
            if (deviceInformationFlashRecord.TotalMemory > 0
                && deviceInformationFlashRecord.TotalMemory >= deviceInformationFlashRecord.UsedMemory)
            {
                asagDevice.UsedStorageInBytes = deviceInformationFlashRecord.UsedMemory;
                asagDevice.TotalStorageInBytes = deviceInformationFlashRecord.TotalMemory;
                asagDevice.AvailableStorageInBytes = (ulong)Math.Max(
                    deviceInformationFlashRecord.TotalMemory -
                    deviceInformationFlashRecord.UsedMemory, 0u);
                // With 250 used out of 1000 total, available storage is 750 and the ratio is 0.25,
                // stored as 25 percent. The int cast truncates, so 999 out of 1000 gives 99, not
                // 100.
                var storageInformation =
                    (double)deviceInformationFlashRecord.UsedMemory /
                    deviceInformationFlashRecord.TotalMemory;
                asagDevice.StorageLoadInPercent = (ushort)Math.Min(100, (int)(storageInformation * 100));
            }

            // The battery percentage needs a positive capacity to divide by; with zero capacity
            // BatteryLoadInPercent is not set at all.
            if (deviceInformationFlashRecord.BatteryCapacity > 0)
            {
                double? batteryLoad =
                    (double)deviceInformationFlashRecord.BatteryState /
                    deviceInformationFlashRecord.BatteryCapacity;
                // The ratio is truncated to a whole percent and capped at 100, so a state reported
                // above capacity still reads 100. For example, a state of 1500 with a capacity of
                // 2000 gives 75.
                asagDevice.BatteryLoadInPercent =
                    (ushort)Math.Min(100, (int)(batteryLoad * 100));
            }

            // Only state 1 marks the battery as charging, and only states 1 and 3 can mark power
            // as connected. Any other value, including 0 and 2, clears both flags.
            switch (deviceInformationFlashRecord.PowerConnectionState)
            {
                case 1:
                    asagDevice.IsBatteryCharging = true;
                    // DeviceType here is the value the initializer copied from InstrumentType, so
                    // this check depends on that assignment having already run.
                    asagDevice.IsPowerConnected = asagDevice.DeviceType != 30212; // in this case the charging cable is on the Qv and can't be unplugged.
                    break;
                case 3:
                    asagDevice.IsBatteryCharging = false;
                    asagDevice.IsPowerConnected = true;
                    break;
                default:
                    asagDevice.IsBatteryCharging = false;
                    asagDevice.IsPowerConnected = false;
                    break;
            }

            // Status codes 0, 1 and 2 each set a localized health text from the service resources
            // together with IsHealthy. Any other code sets neither, leaving both as the new
            // AsagDevice holds them.
            switch (deviceInformationFlashRecord.InstrumentStatus)
            {
                case 1:
                    asagDevice.HealthInformation = Resources.DeviceServiceResources.DeviceHealthStatus_FlashRuntimeError;
                    asagDevice.IsHealthy = false;
                    break;
                case 2:
                    asagDevice.HealthInformation = Resources.DeviceServiceResources.DeviceHealthStatus_IncompleteConfiguration;
                    asagDevice.IsHealthy = false;
                    break;
                case 0:
                    asagDevice.HealthInformation = Resources.DeviceServiceResources.DeviceHealthStatus_Ok;
                    asagDevice.IsHealthy = true;
                    break;
            }

            asagDevice.DeviceType = (int?)deviceInformationFlashRecord.InstrumentType;

            // Seven fixed instrument type codes select the first manufacturer name and code. Every
            // other type, including ones not listed anywhere, falls to the second manufacturer, so
            // a new type from the first manufacturer has to be added to this list.
            if (deviceInformationFlashRecord.InstrumentType == 29955 ||
                deviceInformationFlashRecord.InstrumentType == 29952 ||
                deviceInformationFlashRecord.InstrumentType == 29956 ||
                deviceInformationFlashRecord.InstrumentType == 29964 ||
                deviceInformationFlashRecord.InstrumentType == 29963 ||
                deviceInformationFlashRecord.InstrumentType == 29968 ||
                deviceInformationFlashRecord.InstrumentType == 29969)
            {
                asagDevice.ManufacturerName = "Jaltatec";
                asagDevice.ManufacturerCode = (int?)ManufacturerType.Jaltatec;
            }
            else
            {
                asagDevice.ManufacturerName = "Northwind Devices Ltd";
                asagDevice.ManufacturerCode = (int?)ManufacturerType.QuareVel;
            }

            asagDevice.NumberOfPatients = (int)deviceInformationFlashRecord.NumberOfPatients;
            asagDevice.NumberOfTests = (int)deviceInformationFlashRecord.NumberOfTests;
            // The wireless flag is true only when the record holds exactly 1; 0 and every other
            // value give false.
            asagDevice.IsPathTrackWirelessDevice =
                deviceInformationFlashRecord.IsPathTrackWirelessDevice == 1u;

            // Host information is built by the injected converter from the whole record, not from
            // single fields read here.
            asagDevice.ApplicationHostInformation =
                _applicationHostInformationConverterService?.GetFromFlash(deviceInformationFlashRecord);

            // An empty Guid is treated like a missing one, so in both cases SiteId keeps the value
            // the new AsagDevice starts with.
            if (deviceInformationFlashRecord.SiteId != null && deviceInformationFlashRecord.SiteId != Guid.Empty)
            {
                asagDevice.SiteId = deviceInformationFlashRecord.SiteId;
            }

            // The capabilities lookup casts the instrument type to DeviceType, and that cast
            // succeeds for any number, even one with no named member. The result is used without a
            // null check, so the provider has to return an object for every type it receives.
            var deviceConfigurationCapabilities =
                _deviceCapabilitiesService.GetDeviceConfigurationCapabilities(
                    (DeviceType)deviceInformationFlashRecord.InstrumentType);

            // From here on, limits and feature flags come only from the capabilities object,
            // copied one to one; the flash record supplies none of them.
            asagDevice.MaxPatients = deviceConfigurationCapabilities.MaxPatients;
            asagDevice.MaxNumberPatientFields = deviceConfigurationCapabilities.MaxNumberPatientFields;
            asagDevice.SupportsLocalFieldConfiguration = deviceConfigurationCapabilities.SupportsLocalFieldConfiguration;
            asagDevice.SupportsTrackingFieldConfiguration =
                deviceConfigurationCapabilities.SupportsTrackingFieldConfiguration;
            // The record doesn't carry the supported patient types: a device type holds the patients
            // whose fields it can be configured for, locally managed and tracking system ones.
            asagDevice.SupportedPatientType =
                (deviceConfigurationCapabilities.SupportsLocalFieldConfiguration ? DeviceSupportedPatientType.ManagedLocally : 0)
                | (deviceConfigurationCapabilities.SupportsTrackingFieldConfiguration ? DeviceSupportedPatientType.ManagedByTrackingSystem : 0);
            asagDevice.SupportsWorkListConcept = deviceConfigurationCapabilities.SupportsWorkListConcept;
            asagDevice.SupportsUserLock = deviceConfigurationCapabilities.SupportsUserLock;
            asagDevice.SupportsUserUnlock = deviceConfigurationCapabilities.SupportsUserUnlock;
            asagDevice.ShouldTransferPatientTestsAndRelatedDataBack =
                deviceConfigurationCapabilities.ShouldTransferPatientTestsAndRelatedDataBack;
            asagDevice.SupportsShowTestResultAsQrCodeOnDevice =
                deviceConfigurationCapabilities.SupportsShowTestResultAsQrCodeOnDevice;
            asagDevice.SupportConfigureOpenSessionConcept =
                deviceConfigurationCapabilities.SupportConfigureOpenSessionConcept;
            asagDevice.MaxPredefinedComments = deviceConfigurationCapabilities.MaxPredefinedComments;
            asagDevice.MaxRiskIndicators = deviceConfigurationCapabilities.MaxRiskIndicators;
            asagDevice.MaxRaceTypes = deviceConfigurationCapabilities.MaxRaceTypes;
            asagDevice.MaxUserProfiles = deviceConfigurationCapabilities.MaxUserProfiles;
            asagDevice.MaxUsers = deviceConfigurationCapabilities.MaxUsers;
            asagDevice.MaxSites = deviceConfigurationCapabilities.MaxSites;
            asagDevice.MaxFacilities = deviceConfigurationCapabilities.MaxFacilities;
            asagDevice.MaxLocationTypes = deviceConfigurationCapabilities.MaxLocationTypes;
            asagDevice.MaxTotalPresets = deviceConfigurationCapabilities.MaxTotalPresets;
            asagDevice.MaxAbrPresets = deviceConfigurationCapabilities.MaxAbrPresets;
            asagDevice.MaxAssrPresets = deviceConfigurationCapabilities.MaxAssrPresets;
            asagDevice.MaxAepsPresets = deviceConfigurationCapabilities.MaxAepsPresets;
            asagDevice.MaxDpoaePresets = deviceConfigurationCapabilities.MaxDpoaePresets;
            return asagDevice;
        }
    }
}
