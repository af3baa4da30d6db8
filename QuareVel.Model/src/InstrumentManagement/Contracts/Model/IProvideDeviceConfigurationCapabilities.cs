/*
 * Read-only limits and feature switches a device reports for configuration. The limits are maximum
 * counts of patients, users, sites, presets and other items.
 */
using QuareVel.InstrumentManagement.Model;

namespace QuareVel.InstrumentManagement.Contracts.Model
{
    public interface IProvideDeviceConfigurationCapabilities
    {
        bool SupportsTrackingFieldConfiguration { get; }
        bool SupportsLocalFieldConfiguration { get; }
        bool SupportsWorkListConcept { get; }
        /// <summary>
        /// DeviceSupportedPatientType is a flags enum, so a device can report both patient kinds as
        /// the value 3.
        /// </summary>
        DeviceSupportedPatientType SupportedPatientType { get; }
        bool SupportsUserLock { get; }
        bool SupportsUserUnlock { get; }
        bool ShouldTransferPatientTestsAndRelatedDataBack { get; }
        int MaxNumberPatientFields { get; }
        int MaxPatients { get; }
        int MaxUsers { get; }
        int MaxUserProfiles { get; }
        int MaxSites { get; }
        int MaxFacilities { get; }
        int MaxLocationTypes { get; }
        int MaxTotalPresets { get; }
        int MaxAbrPresets { get; }
        int MaxAssrPresets { get; }
        /// <summary>
        /// MaxAepsPresets is the only member here with a setter; every other capability is
        /// get-only.
        /// </summary>
        int MaxAepsPresets { get; set; }
        int MaxDpoaePresets { get; }
        int MaxPredefinedComments { get; }
        int MaxRiskIndicators { get; }
        int MaxRaceTypes { get; }
        bool SupportsShowTestResultAsQrCodeOnDevice { get; }
        bool SupportConfigureOpenSessionConcept { get; }
    }
}
