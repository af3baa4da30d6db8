/*
 * Builds the patient management seed from fixed values alone, creating a new configuration object,
 * with new nested objects, on every call to Get.
 */
using QuareVel.ApplicationManagement.Model;
using QuareVel.Dto.PatientManagement;
using QuareVel.PatientManagement.Contracts.Services.Seeding;
using QuareVel.PatientManagement.Model;
using QuareVel.PatientManagement.Model.FieldConfigurations;

namespace QuareVel.DataExchange.BavariaSolronor.Services.Seeding
{
    /// <summary>
    /// Seeds patient management defaults; only the record-number settings differ from plain new
    /// instances.
    /// </summary>
    internal class BavariaSolronorDtoPatientManagementConfigurationComponentSeedProviderService : IProvideComponentSeedService<DtoPatientManagementConfiguration>
    {
        /// <summary>
        /// Nothing is cached or shared between calls, so a caller may change the returned
        /// configuration without changing what later calls return.
        /// </summary>
        public DtoPatientManagementConfiguration Get(ApplicationInitializationConfiguration applicationInitializationConfiguration)
        {
            // Record numbers are local with the grouping 4-4-5 digits, e.g. 0000 0000 00000, and
            // carry no region code.
            var dtoPatientManagementConfiguration = new DtoPatientManagementConfiguration
            {
                PatientManagementConfiguration = new PatientManagementConfiguration(),

                MedicalRecordNumberConfiguration = new MedicalRecordNumberConfiguration
                {
                    MedicalRecordType = MedicalRecordTypes.SolronorBavaria,
                    FormatString = "0000 0000 00000",
                    RegionCode = null,
                },

                PatientListViewConfigurationSet = new PatientListViewConfigurationSet(),

                QrBarCodeConfiguration = new PatientManagementQrBarCodeConfiguration()
            };

            // The result is never null, because it is created unconditionally above; the format
            // string holds thirteen digit placeholders, so record numbers follow this format.
            return dtoPatientManagementConfiguration;
        }
    }
}
