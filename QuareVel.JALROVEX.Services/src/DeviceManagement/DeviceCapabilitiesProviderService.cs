/*
 * Returns the configuration capability limits for a device type as a new AsagDevice object on
 * every call, so callers can change it without affecting others. Algo7I, QScreen and a listed set
 * of Sentiero generation 3 types each get their own profile, and every other type gets the
 * default. All four profiles share these values: 1000 patients, 25 patient fields, 50 predefined
 * comments, 30 risk indicators, 10 user profiles, 100 users, 0 sites, 50 facilities and 5 location
 * types. They differ in the feature flags, race types and preset limits.
 */
using QuareVel.JALROVEX.DeviceServices.Contracts.DeviceManagement;
using QuareVel.JALROVEX.Model.DeviceManagement;
using QuareVel.InstrumentManagement.Contracts.Model;

namespace QuareVel.JALROVEX.Services.DeviceManagement
{
   internal class DeviceCapabilitiesProviderService : IProvideDeviceCapabilitiesService
   {
      public IProvideDeviceConfigurationCapabilities GetDeviceConfigurationCapabilities(DeviceType deviceType)
      {
         // This is the only profile that shows test results as a QR code and allows race types
         // (16). It also does not allow local field configuration, and it has no presets.
         if (deviceType == DeviceType.Algo7I)
         {
            return new AsagDevice
                   {
                      MaxPatients = 1000,
                      MaxNumberPatientFields = 25,
                      SupportsLocalFieldConfiguration = false,
                      SupportsTrackingFieldConfiguration = true,
                      SupportsWorkListConcept = true,
                      SupportsUserLock = false,
                      SupportsUserUnlock = false,
                      ShouldTransferPatientTestsAndRelatedDataBack = false,
                      SupportsShowTestResultAsQrCodeOnDevice = true,
                      SupportConfigureOpenSessionConcept = false,
                      MaxPredefinedComments = 50,
                      MaxRiskIndicators = 30,
                      MaxRaceTypes = 16,
                      MaxUserProfiles = 10,
                      MaxUsers = 100,
                      MaxSites = 0,
                      MaxFacilities = 50,
                      MaxLocationTypes = 5,
                      MaxTotalPresets = 0,
                      MaxAbrPresets = 0,
                      MaxAssrPresets = 0,
                      MaxAepsPresets = 0,
                      MaxDpoaePresets = 0,
                   };
         }

         // Same as the Sentiero profile except that user lock and unlock are off and the open
         // session concept is on, which only this profile allows. Presets are capped at 30 in
         // total, while the per-kind limits add up to 5 + 3 + 3 + 10 = 21.
         if (deviceType == DeviceType.QScreen)
         {
            return new AsagDevice
                   {
                      MaxPatients = 1000,
                      MaxNumberPatientFields = 25,
                      SupportsLocalFieldConfiguration = true,
                      SupportsTrackingFieldConfiguration = true,
                      SupportsWorkListConcept = true,
                      SupportsUserLock = false,
                      SupportsUserUnlock = false,
                      ShouldTransferPatientTestsAndRelatedDataBack = true,
                      SupportsShowTestResultAsQrCodeOnDevice = false,
                      SupportConfigureOpenSessionConcept = true,
                      MaxPredefinedComments = 50,
                      MaxRiskIndicators = 30,
                      MaxRaceTypes = 0,
                      MaxUserProfiles = 10,
                      MaxUsers = 100,
                      MaxSites = 0,
                      MaxFacilities = 50,
                      MaxLocationTypes = 5,
                      MaxTotalPresets = 30,
                      MaxAbrPresets = 5,
                      MaxAssrPresets = 3,
                      MaxAepsPresets = 3,
                      MaxDpoaePresets = 10,
                   };
         }

         // The Alvadex, Fortuna and BioLogic generation 3 types are absent from this list and so
         // receive the default limits.
         if (deviceType == DeviceType.QuareVelSentieroGeneration3ProBoth
             || deviceType == DeviceType.QuareVelSentieroGeneration3ProPoae
             || deviceType == DeviceType.GnoSentieroGeneration3
             || deviceType == DeviceType.ZalrorioSentieroGeneration3ProBoth
             || deviceType == DeviceType.QuareVelSentieroGeneration3
             || deviceType == DeviceType.QuareVelSentieroGeneration3ProOae
             || deviceType == DeviceType.ZalrorioAccuScreenGeneration3
             || deviceType == DeviceType.ZalrorioSentieroGeneration3ProPoae
             || deviceType == DeviceType.ZalrorioSentieroGeneration3ProOae)
         {
            // This is the only profile with user lock and unlock turned on.
            return new AsagDevice
                   {
                      MaxPatients = 1000,
                      MaxNumberPatientFields = 25,
                      SupportsLocalFieldConfiguration = true,
                      SupportsTrackingFieldConfiguration = true,
                      SupportsWorkListConcept = true,
                      SupportsUserLock = true,
                      SupportsUserUnlock = true,
                      ShouldTransferPatientTestsAndRelatedDataBack = true,
                      SupportsShowTestResultAsQrCodeOnDevice = false,
                      SupportConfigureOpenSessionConcept = false,
                      MaxPredefinedComments = 50,
                      MaxRiskIndicators = 30,
                      MaxRaceTypes = 0,
                      MaxUserProfiles = 10,
                      MaxUsers = 100,
                      MaxSites = 0,
                      MaxFacilities = 50,
                      MaxLocationTypes = 5,
                      MaxTotalPresets = 30,
                      MaxAbrPresets = 5,
                      MaxAssrPresets = 3,
                      MaxAepsPresets = 3,
                      MaxDpoaePresets = 10,
                   };
         }

         // The default has no work list, no transfer of tests back, and zero for every preset
         // limit.
         return new AsagDevice
                {
                   MaxPatients = 1000,
                   MaxNumberPatientFields = 25,
                   SupportsLocalFieldConfiguration = true,
                   SupportsTrackingFieldConfiguration = true,
                   SupportsWorkListConcept = false,
                   SupportsUserLock = false,
                   SupportsUserUnlock = false,
                   ShouldTransferPatientTestsAndRelatedDataBack = false,
                   SupportsShowTestResultAsQrCodeOnDevice = false,
                   SupportConfigureOpenSessionConcept = false,
                   MaxPredefinedComments = 50,
                   MaxRiskIndicators = 30,
                   MaxRaceTypes = 0,
                   MaxUserProfiles = 10,
                   MaxUsers = 100,
                   MaxSites = 0,
                   MaxFacilities = 50,
                   MaxLocationTypes = 5,
                   MaxTotalPresets = 0,
                   MaxAbrPresets = 0,
                   MaxAssrPresets = 0,
                   MaxAepsPresets = 0,
                   MaxDpoaePresets = 0,
                };
      }
   }
}
