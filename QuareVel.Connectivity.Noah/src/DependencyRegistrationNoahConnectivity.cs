/*
 * Wires the Noah connectivity implementations into the dependency container through one static
 * call that takes the registration service. The registrations fall into three groups: the Noah
 * API, connection, events and per-patient session and test services; the converters, serializers
 * and test type verifiers; and the Nora connectivity interfaces for external data sources,
 * patients and tests, which Noah-backed classes answer. API access, event publishing, registration
 * information and the connection are singletons, and everything else is registered per lifetime
 * scope. Every registration goes through a TryRegister call.
 */
using System;
using QuareVel.Connectivity.Noah.Contracts.Services;
using QuareVel.Connectivity.Noah.Contracts.Services.Converter;
using QuareVel.Connectivity.Noah.Contracts.Services.Converter.NoahXml;
using QuareVel.Connectivity.Noah.Contracts.Services.Serialization;
using QuareVel.Connectivity.Noah.Contracts.Services.Verification;
using QuareVel.Connectivity.Noah.Services;
using QuareVel.Connectivity.Noah.Services.Noah;
using QuareVel.Connectivity.Noah.Services.Noah.Converter;
using QuareVel.Connectivity.Noah.Services.Noah.Converter.NoahXml;
using QuareVel.Connectivity.Noah.Services.Noah.Registration;
using QuareVel.Connectivity.Noah.Services.Noah.Serialization;
using QuareVel.Connectivity.Noah.Services.Noah.Verification;
using QuareVel.Infrastructure.IoC.Contracts.Services;
using QuareVel.Nora.Connectivity.Contracts.Services;
using QuareVel.Nora.Connectivity.Model;

namespace QuareVel.Connectivity.Noah
{
    /// <summary>
    ///     Methods able to register all types and services of this assembly for dependency injection / IoC.
    /// </summary>
    public static class DependencyRegistrationNoahConnectivity
    {
        /// <summary>
        ///     Registers the Noah implementations of the external system services. The connection to
        ///     Noah, its events and the registration data are held once per container.
        /// </summary>
        public static void RegisterStandardServices(ITypeRegistrationService typeRegistrationService)
        {
            // The check comes before the first registration, so a null argument throws without
            // leaving any Noah type registered.
            if (typeRegistrationService == null)
            {
                throw new ArgumentNullException(nameof(typeRegistrationService));
            }

            /* Noah */
            typeRegistrationService.TryRegisterTypeAsSingleton<IProvideNoahApiAccessService, NoahApiAccessProviderService>();
            typeRegistrationService.TryRegisterTypeAsSingleton<IPublishNoahEventsService, NoahEventPublishingService>();
            typeRegistrationService.TryRegisterTypeAsSingleton<IProvideNoahRegistrationInformationService, NoahRegistrationInformationProviderService>();
            // The same connection provider class is registered again further down for the Nora
            // external data source interface, also as a singleton.
            typeRegistrationService.TryRegisterTypeAsSingleton<IProvideNoahConnectionService, NoahConnectionProviderService>();
            // From here on the Noah services are registered per lifetime scope: application
            // registration, the current patient, session, tests and selected action, and the
            // services that add, delete and store actions and tests.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<INoahApplicationRegistrationService, NoahApplicationRegistrationService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideCurrentNoahPatientService, NoahCurrentPatientProviderService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideCurrentNoahSession, NoahCurrentSessionProviderService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideCurrentPatientSessionsService, NoahPatientSessionsProviderService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideCurrentNoahPatientTestsService, NoahCurrentPatientTestsProviderService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideSelectNoahActionId, NoahCurrentSelectedActionProviderService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IAddActionsToCurrentNoahSessionService, NoahAddActionToCurrentNoahSessionService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDeleteNoahActionsService, NoahActionDeleteService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IStoreExternalTestsToNoahService, NoahPatientTestStoreService>();

            /* Converters, serialization and verification */
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IExternalTestToNoahActionConverterService, CybeVoToNoahActionConverterService>();
            // Conversion runs in both directions: the entry above maps external tests to Noah
            // actions, and this one maps Noah actions back to tests.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertTestFromNoahService, NoahActionToCybeVoConverterService>();
            // The generic patient record converter is registered only with NoraPatientEntity as
            // its type argument.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertNoahPatientRecordService<NoraPatientEntity>, NoahToNoraPatientRecordConverterService>();
            // One converter per Noah record kind follows, each behind its own interface:
            // audiogram, tymp, reflex, reflex decay and both ETF variants.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<INoahAudiogramDataConverterService, NoahAudiogramDataConverterService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<INoahTympDataConverterService, NoahTympDataConverterService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<INoahReflexRecordConverterService, NoahReflexRecordConverterService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<INoahReflexDecayRecordConverterService, NoahReflexDecayRecordConverterService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<INoahEtfNonPerforatedRecordConverterService, NoahEtfNonPerforatedRecordConverterService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<INoahEtfPerforatedRecordConverterService, NoahEtfPerforatedRecordConverterService>();
            // Serialization is registered as a customized pair for writing and reading, plus a
            // separate XML serializer.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideNoahCustomizedSerializationService, NoahCustomizedSerializationService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideNoahCustomizedDeserializationService, NoahCustomizedDeserializationService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideNoahXmlSerializationService, NoahXmlSerializationService>();
            // Going by their interfaces, the two verifiers answer whether Noah supports an
            // acoustic immittance test type or an audiogram test type.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IVerifyAccousticImmettanceTestTypeIsSupportedByNoahSerivce, NoahSupportedAcousticImmittanceTestTypeVerificationSerivce>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IVerifyAudiogramTestTypeIsSupportedByNoahService, NoahSupportedAudiogramTestTypeVerificationService>();

            /* The external system services of Nora connectivity */
            typeRegistrationService.TryRegisterTypeAsSingleton<IConnectExternalDataSourceService, NoahConnectionProviderService>();
            // The remaining Nora interfaces for storing, deleting and reading external tests and
            // patients map to the External-prefixed classes, each per lifetime scope.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IStoreTestsExternallyService, ExternalTestsStoreService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDeleteExternalTestsService, ExternalTestsDeletionService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideExternalPatientService, ExternalPatientProviderService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideExternalPatientTestsService, ExternalPatientTestsProviderService>();
        }
    }
}
