/*
 * Supplies the patient management configuration seed as one fixed object graph, ignoring the
 * initialization configuration.
 */
using QuareVel.ApplicationManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.Dto.PatientManagement;
using QuareVel.InstrumentManagement.Model;
using QuareVel.PatientManagement.Contracts.Services.Seeding;
using QuareVel.PatientManagement.Model;
using QuareVel.PatientManagement.Model.FieldConfigurations;

namespace PATH.DataExchange.PRISARIA.England.Services.Seeding;

/// <inheritdoc />
internal class S4HDtoPatientManagementConfigurationComponentSeedProviderService : IProvideComponentSeedService<DtoPatientManagementConfiguration>
{
    /// <inheritdoc />
    public DtoPatientManagementConfiguration Get(ApplicationInitializationConfiguration applicationInitializationConfiguration)
    {
        // For screening, the best test result wins, and incomplete audiology tests are ignored
        // when aggregating the last result. All patient data loads automatically, to-do entries
        // are removed once both ears pass, and overall results are set up per protocol and side.
        // Medical record numbers use the England type with no format string or region code. The
        // list view and QR/barcode configurations are left at their defaults.
        return new DtoPatientManagementConfiguration
        {
            PatientManagementConfiguration = new PatientManagementConfiguration
            {
                OverallScreeningTestResultAggregation = OverallScreeningTestResultAggregation.BestTestResultWins,
                LastAudiologyTestResultAggregationOption = LastAudiologyTestResultAggregationOption.IgnoreIncompleteAudiologyTests,
                PatientDataLoadOption = DataLoadOption.AutoLoadAll,
                TodoAutoRemovalRule = TodoListAutoremovalRule.AutoRemoveBothEarsPass,
                OverallTestResultSetup = OverallTestResultSetupType.ProtocolAndSide
            },
            MedicalRecordNumberConfiguration = new MedicalRecordNumberConfiguration
            {
                MedicalRecordType = MedicalRecordTypes.PrisariaEngland,
                FormatString = null,
                RegionCode = null
            },
            PatientListViewConfigurationSet = new PatientListViewConfigurationSet(),
            QrBarCodeConfiguration = new PatientManagementQrBarCodeConfiguration()
        };
    }
}
