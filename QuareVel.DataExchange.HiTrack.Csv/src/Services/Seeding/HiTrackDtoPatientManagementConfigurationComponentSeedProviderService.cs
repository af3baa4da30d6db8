/*
 * Supplies HiTrack's default patient-management configuration DTO. The DTO has default-constructed
 * parts and a medical record number setting of type None with no format string or region code.
 */
using QuareVel.ApplicationManagement.Model;
using QuareVel.Dto.PatientManagement;
using QuareVel.PatientManagement.Contracts.Services.Seeding;
using QuareVel.PatientManagement.Model;
using QuareVel.PatientManagement.Model.FieldConfigurations;

namespace QuareVel.DataExchange.HiTrack.Csv.Services.Seeding
{
    // ReSharper disable once UnusedType.Global
    internal class HiTrackDtoPatientManagementConfigurationComponentSeedProviderService
        : IProvideComponentSeedService<DtoPatientManagementConfiguration>
    {
        /// <summary>
        /// Builds a new DTO on each call. The values do not depend on the initialization
        /// configuration passed in.
        /// </summary>
        public DtoPatientManagementConfiguration Get(ApplicationInitializationConfiguration applicationInitializationConfiguration)
        {
            var dto = new DtoPatientManagementConfiguration
            {
                PatientManagementConfiguration = new PatientManagementConfiguration(),

                MedicalRecordNumberConfiguration = new MedicalRecordNumberConfiguration
                {
                    MedicalRecordType = MedicalRecordTypes.None,

                    FormatString = null,

                    RegionCode = null,
                },

                PatientListViewConfigurationSet = new PatientListViewConfigurationSet(),

                QrBarCodeConfiguration = new PatientManagementQrBarCodeConfiguration(),
            };
            return dto;
        }
    }
}
