/*
 * Maps the audiology test service contracts to their implementing classes through the given
 * registration service, each one with lifetime scope. Register is a single pass of registration
 * calls with no state of its own. Three of the calls also pass FactoryDefaultSettings and null as
 * extra arguments.
 */
using QuareVel.AudiologyTestManagement.Contracts.Services.AudiologyTest;
using QuareVel.AudiologyTestManagement.Services;
using QuareVel.AudiologyTestManagement.Services.AudiologyTest;
using QuareVel.IoC.Contracts.Services;
using System;

namespace QuareVel.AudiologyTestManagement
{
    /// <summary>
    /// Encapsulates methods for registration of presentation services.
    /// </summary>
    internal static class
        DependencyRegistrationAudiologyTestManagement
    {
        #region Methods

        /// <summary>
        /// Registers dependency.
        /// </summary>
        public static void Register(ITypeRegistrationService typeRegistrationService)
        {
            // The check comes before any registration call, so a null argument throws without
            // registering anything.
            if (typeRegistrationService == null) throw new ArgumentNullException(nameof(typeRegistrationService));

            //Services
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideAudiologyTestResultService, AudiologyTestResultProviderService>();
            // IProvideAudiologyTestNameService is registered twice: here with no extra arguments,
            // and on the next call with FactoryDefaultSettings and null. The result-text and
            // test-type-name registrations below get the same pair of arguments.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideAudiologyTestNameService, AudiologyTestNameService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideAudiologyTestNameService, AudiologyTestNameService>(
                QuareVel.Signatures.FactoryDefaultSettings, null);
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IVerifyIsAnyAudiologyTestAvailableService, IsAnyAudiologyTestAvailableVerificationService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadMissingAudiologyTestIdsService, LoadMissingAudiologyTestIdsService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IAddAudiologyTestInformationService, AddAudiologyTestInformationService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideAudiologyTestInformationSummaryService, AudiologyTestInformationSummaryProviderService>();
            // The result-text provider is registered only in the form with FactoryDefaultSettings
            // and null, unlike the test-name service, which also has a plain registration.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideAudiologyTestResultTextService, AudiologyTestResultTextProviderService>(
                QuareVel.Signatures.FactoryDefaultSettings, null);
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideAudiologyTestObjectNameService, AudiologyTestObjectNameProviderService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideTestDateInformationProviderService, TestDateInformationProviderService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ISaveSequencedAudiologyTestsTestResultService, SaveSequencedAudiologyTestsTestResultInformationService>();
            // The contract is written with its full namespace because only its AudiologyTest
            // sub-namespace is imported at the top.
            typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<QuareVel.AudiologyTestManagement.Contracts.Services.IProvideTestTypeName, QuareVel.AudiologyTestManagement.Services.TestTypeNameProviderService>(
                QuareVel.Signatures.FactoryDefaultSettings, null);
            // The result texts and test names of the tests of the program's own model, which the Windows Forms test viewers show.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<QuareVel.AudiologyTestManagement.Contracts.Services.IProvideTestResultTextService, TestDetailResultTextProviderService>();
            // This contract is named in full for the same reason:
            // QuareVel.AudiologyTestManagement.Contracts.Services itself is not imported.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<QuareVel.AudiologyTestManagement.Contracts.Services.IProvideTestNameService, TestNameService>();

        }

        #endregion
    }
}
