/*
 * Maps each audiology test data access contract to its T-SQL implementation. Each of the eight
 * mappings is one TryRegisterTypeAsLifetimeScope call that pairs a contract interface with one
 * implementing class. The registration service is checked for null before the first call, so a
 * null argument registers nothing and surfaces as ArgumentNullException. Nothing else is stored or
 * returned: the effect lies entirely in the registrations made on the passed service.
 */
using QuareVel.DataAccessLayer.Contracts.AudiologyTestManagement.Services.AudiologyTest;
using QuareVel.DataAccessLayer.Contracts.AudiologyTestManagement.Services.AudiologyTest.CombinedTestResults;
using QuareVel.DataAccessLayer.Tsql.AudiologyTestManagement.AudiologyTest;
using QuareVel.DataAccessLayer.Tsql.AudiologyTestManagement.AudiologyTest.CombinedTestResults;
using QuareVel.DataAccessLayer.Tsql.AudiologyTestManagement.AudiologyTest.DataExchange;
using QuareVel.IoC.Contracts.Services;

namespace QuareVel.DataAccessLayer.Tsql.AudiologyTestManagement
{
    internal static class DependencyRegistrationAudiologyTestManagementDataAccessLayer
    {
        /// <summary>
        /// The caller supplies the registration service. The order of the calls below only matters
        /// if TryRegister skips a contract that already has a registration.
        /// </summary>
        public static void RegisterAudiologyTestManagementServices(ITypeRegistrationService typeRegistrationService)
        {
            if (typeRegistrationService == null)
            {
                throw new ArgumentNullException(nameof(typeRegistrationService));
            }

            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IVerifyIsAnyTestAvailableDataAccessService, IsAnyTestAvailableDataAccessService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IVerifyAudiologyTestExistenceDataAccessService, VerifyAudiologyTestExistenceDataAccessService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IVerifyIsInstrumentReferencedInAudiologyTestDataAccessService, IsInstrumentReferencedInAnyAudiologyTestDataAccessService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IAddAudiologyTestInformationDataAccessService, AddAudiologyTestInformationDataAccessService>();
            // The export date contract is paired with
            // GetLatestScreeningExportDateDataAccessService, so whoever resolves
            // IProvideLatestAudiologyTestExportDateDataAccessService receives that class.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideLatestAudiologyTestExportDateDataAccessService, GetLatestScreeningExportDateDataAccessService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ITrackExportedAudiologyTestDataAccessService, ExportedAudiologyTestsTrackingDataAccessService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadSequencedAudiologyTestDataAccessService, LoadSequencedAudiologyTestDataAccessService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ISaveSequencedAudiologyTestResultDataAccessService, SaveSequencedAudiologyTestResultDataAccessService>();
        }
    }
}
