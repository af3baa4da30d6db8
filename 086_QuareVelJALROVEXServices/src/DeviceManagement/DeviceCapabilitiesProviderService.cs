using QuareVel.JALROVEX.DeviceServices.Contracts.DeviceManagement;
using QuareVel.JALROVEX.Model.DeviceManagement;
using QuareVel.InstrumentManagement.Contracts.Model;

namespace QuareVel.JALROVEX.Services.DeviceManagement
{
   /// <summary>
   /// Supplies fixed configuration limits per device type; a new instance is returned on each call,
   /// so callers may modify it freely.
   /// </summary>
   internal class DeviceCapabilitiesProviderService : IProvideDeviceCapabilitiesService
   {
      /// <summary>
      /// Only Algo7i and QScreen get dedicated limits; every other type receives the last, most
      /// restrictive set.
      /// </summary>
      public IProvideDeviceConfigurationCapabilities GetDeviceConfigurationCapabilities(DeviceType deviceType)
      {
         if (deviceType == DeviceType.Algo7I)
         {
            // Algo7i alone shows results as a QR code on the device and allows 16 race types, but
            // it offers no local field configuration and no presets.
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

         if (deviceType == DeviceType.QScreen)
         {
            // QScreen alone supports the open session concept; it transfers tests back and allows
            // 30 total presets.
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

         // The default set has no worklist, no user lock, no data transfer back and no presets;
         // the shared limits are still 1000 patients and 100 users.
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
