/*
 * Passes the local and tracking patient field configuration sets to device synchronization by
 * delegating each to its own loader. Each getter wraps whatever its loader returns in a business
 * result whose success flag is always true, so failures can only surface as exceptions.
 */
using System;
using QuareVel.PatientManagement.Contracts.Services.FieldConfigurations.Local;
using QuareVel.PatientManagement.Contracts.Services.FieldConfigurations.Tracking;
using QuareVel.Dto;
using QuareVel.PatientManagement.Model.FieldConfigurations;

namespace QuareVel.DeviceConfigurationSynchronization.Services.Patients
{
    internal class PatientConfigurationCollectionService : ILoadPatientManagementDeviceConfigurationService
    {
        private readonly ILoadLocalPatientFieldConfigurationSetService _localPatientFieldConfigurationLoadingService;
        private readonly ILoadTrackingPatientFieldConfigurationSetService _trackingPatientFieldConfigurationLoadingService;

        public PatientConfigurationCollectionService(
            ILoadLocalPatientFieldConfigurationSetService localPatientFieldConfigurationLoadingService,
            ILoadTrackingPatientFieldConfigurationSetService trackingPatientFieldConfigurationLoadingService
        )
        {
            _localPatientFieldConfigurationLoadingService = localPatientFieldConfigurationLoadingService ?? throw new ArgumentNullException(nameof(localPatientFieldConfigurationLoadingService));
            _trackingPatientFieldConfigurationLoadingService = trackingPatientFieldConfigurationLoadingService ?? throw new ArgumentNullException(nameof(trackingPatientFieldConfigurationLoadingService));
        }
        public DtoBusinessResultEntity<LocalPatientFieldConfigurationSet> GetLocalPatientFieldConfiguration()
        {
            // The loaded set is passed through unchanged, with no null check here, so whatever the
            // loader returns becomes the result's entity.
            var result = _localPatientFieldConfigurationLoadingService.GetOrDefault();
             return new DtoBusinessResultEntity<LocalPatientFieldConfigurationSet>(true, result);
        }

        public DtoBusinessResultEntity<TrackingPatientFieldConfigurationSet> GetTrackingPatientFieldConfiguration()
        {
            // Nothing here catches exceptions, so any error from the tracking loader reaches the
            // caller instead of producing a failed result.
            var result = _trackingPatientFieldConfigurationLoadingService.GetCustomizedOrDefault();
            return new DtoBusinessResultEntity<TrackingPatientFieldConfigurationSet>(true, result);
        }
    }
}
