/*
 * Seeds the patient management configuration bundle with default-constructed parts and ignores the
 * initialization configuration.
 */
using QuareVel.ApplicationManagement.Model;
using QuareVel.Dto.PatientManagement;
using QuareVel.PatientManagement.Contracts.Services.Seeding;
using QuareVel.PatientManagement.Model;
using QuareVel.PatientManagement.Model.FieldConfigurations;

namespace QuareVel.ANNA.Services.PatientManagement.Seeding
{
    internal class FactoryDefaultDtoPatientManagementConfigurationComponentSeedProviderService
        : IProvideComponentSeedService<DtoPatientManagementConfiguration>
    {
        public DtoPatientManagementConfiguration Get(ApplicationInitializationConfiguration applicationInitializationConfiguration)
        {
            // All four parts (patient management, record number, list view set and QR bar code)
            // are created here, so none of them starts out null in the seeded bundle. Each part's
            // values come from its own constructor.
            var defaultSettings = new DtoPatientManagementConfiguration()
            {
                PatientManagementConfiguration = new PatientManagementConfiguration(),
                MedicalRecordNumberConfiguration = new MedicalRecordNumberConfiguration(),
                PatientListViewConfigurationSet = new PatientListViewConfigurationSet(),
                QrBarCodeConfiguration = new PatientManagementQrBarCodeConfiguration(),
            };

            return defaultSettings;
        }
    }
}
