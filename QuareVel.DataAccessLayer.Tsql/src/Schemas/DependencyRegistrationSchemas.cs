/*
 * Registers the schema-information services with the IoC registration service, all with
 * lifetime-scope lifetime, in four ordered groups. First, thirteen service classes are registered
 * as their own concrete types. Next, they are registered again under
 * IProvideAuditTrailSkipService, keyed by component signatures. Then three
 * IProvideSchemaInformationService registrations are made, keyed by data-store identifiers.
 * Finally, a data-manipulation command service is registered for each of those same three data
 * stores. The later groups depend on the earlier ones being in place, so the call order inside
 * RegisterSchemas is part of its contract.
 */
namespace QuareVel.DataAccessLayer.Tsql.Schemas;

using System;
using QuareVel.AdoNetCore;
using QuareVel.AuditTrail.DataAccessLayer.Contracts.Services;
using QuareVel.InstrumentManagement.Model;
using QuareVel.IoC.Contracts.Services;
using QuareVel.JobManagement;
using QuareVel.PatientManagement.Model;

internal static class DependencyRegistrationSchemas
{
    /// <summary>
    /// Throws on a null registration service before any registration is attempted. The boolean
    /// returned by each TryRegister call is discarded with "_ =", so a registration that is not
    /// made goes unreported here.
    /// </summary>
    public static void RegisterSchemas(ITypeRegistrationService typeRegistrationService)
    {
        if (typeRegistrationService == null)
            throw new ArgumentNullException(nameof(typeRegistrationService));

        // Each class is registered under its own type, so it can be resolved by the concrete
        // class. PatientAndTestsSchemaInformationService, ConfigurationsSchemaInformationService
        // and AuditTrailSchemaInformationService are not in this list; they are registered only
        // under the interfaces further down.
        _ = typeRegistrationService.TryRegisterTypeAsLifetimeScope<RaceTypeSchemaInformationService, RaceTypeSchemaInformationService>();
        _ = typeRegistrationService.TryRegisterTypeAsLifetimeScope<NurseryTypeSchemaInformationService, NurseryTypeSchemaInformationService>();
        _ = typeRegistrationService.TryRegisterTypeAsLifetimeScope<InstrumentSchemaInformationService, InstrumentSchemaInformationService>();
        _ = typeRegistrationService.TryRegisterTypeAsLifetimeScope<ResourceSetsSchemaInformationService, ResourceSetsSchemaInformationService>();
        _ = typeRegistrationService.TryRegisterTypeAsLifetimeScope<DataExchangeSchemaInformationService, DataExchangeSchemaInformationService>();
        _ = typeRegistrationService.TryRegisterTypeAsLifetimeScope<RiskIndicatorSchemaInformationService, RiskIndicatorSchemaInformationService>();
        _ = typeRegistrationService.TryRegisterTypeAsLifetimeScope<UserAndProfileSchemaInformationService, UserAndProfileSchemaInformationService>();
        _ = typeRegistrationService.TryRegisterTypeAsLifetimeScope<SiteAndFacilitySchemaInformationService, SiteAndFacilitySchemaInformationService>();
        _ = typeRegistrationService.TryRegisterTypeAsLifetimeScope<SystemConfigurationSchemaInformationService, SystemConfigurationSchemaInformationService>();
        _ = typeRegistrationService.TryRegisterTypeAsLifetimeScope<PredefinedCommentSchemaInformationService, PredefinedCommentSchemaInformationService>();
        _ = typeRegistrationService.TryRegisterTypeAsLifetimeScope<PredefinedTagSchemaInformationService, PredefinedTagSchemaInformationService>();
        _ = typeRegistrationService.TryRegisterTypeAsLifetimeScope<PatientManagementConfigurationSchemaInformationService, PatientManagementConfigurationSchemaInformationService>();
        _ = typeRegistrationService.TryRegisterTypeAsLifetimeScope<JobExecutionInformationSchemaInformationService, JobExecutionInformationSchemaInformationService>();

        // Register schema skip services for required schemes
        _ = typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideAuditTrailSkipService, PatientAndTestsSchemaInformationService>(Signatures.ComponentPatientTestManagement);
        _ = typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideAuditTrailSkipService, PatientManagementConfigurationSchemaInformationService>(Signatures.ComponentPatientTestConfigurationManagement);
        _ = typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideAuditTrailSkipService, RaceTypeSchemaInformationService>(Signatures.ComponentPatientTestConfigurationManagement);
        _ = typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideAuditTrailSkipService, NurseryTypeSchemaInformationService>(Signatures.ComponentPatientTestConfigurationManagement);
        _ = typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideAuditTrailSkipService, RiskIndicatorSchemaInformationService>(Signatures.ComponentPatientTestConfigurationManagement);
        _ = typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideAuditTrailSkipService, PredefinedCommentSchemaInformationService>(Signatures.ComponentPatientTestConfigurationManagement);
        _ = typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideAuditTrailSkipService, PredefinedTagSchemaInformationService>(Signatures.ComponentPatientTestConfigurationManagement);
        _ = typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideAuditTrailSkipService, UserAndProfileSchemaInformationService>(Signatures.ComponentUserProfileManagement);
        _ = typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideAuditTrailSkipService, SiteAndFacilitySchemaInformationService>(Signatures.ComponentSiteFacilityManagement);
        _ = typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideAuditTrailSkipService, InstrumentSchemaInformationService>(Signatures.ComponentInstrumentManagement);
        _ = typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideAuditTrailSkipService, DataExchangeSchemaInformationService>(Signatures.ComponentDataExchange);
        _ = typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideAuditTrailSkipService, SystemConfigurationSchemaInformationService>(Signatures.ComponentSystemConfiguration);
        _ = typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideAuditTrailSkipService, ResourceSetsSchemaInformationService>(Signatures.ComponentMiscellaneous);
        _ = typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideAuditTrailSkipService, JobExecutionInformationSchemaInformationService>(Signatures.ComponentMiscellaneous);

        // Register the schema self-registering APIs (must be last because the previous
        // registrations are represented in the following schemas)
        _ = typeRegistrationService.TryRegisterTypeAsLifetimeScope<PATH.Database.Contracts.Services.Schema.IProvideSchemaInformationService, ConfigurationsSchemaInformationService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
        // PatientAndTestsSchemaInformationService is registered a second time here, now as a
        // schema provider under the patient-and-tests data-store key, alongside its audit-trail
        // skip registration above.
        _ = typeRegistrationService.TryRegisterTypeAsLifetimeScope<PATH.Database.Contracts.Services.Schema.IProvideSchemaInformationService, PatientAndTestsSchemaInformationService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);
        // The audit-trail data store gets its own schema provider, and it has no matching
        // skip-service registration in the group above.
        _ = typeRegistrationService.TryRegisterTypeAsLifetimeScope<PATH.Database.Contracts.Services.Schema.IProvideSchemaInformationService, AuditTrailSchemaInformationService>(DependencyRegistrationDataAccessServiceTsql.DataStoreAuditTrail);

        // Register the system's available manipulation commands; uses the previous registered
        // ProvideSchemaInformationServices for commands like CreateTables etc. to invoke
        _ = DataLayerAdoNetRegistrationFactory.RegisterDataManipulationCommandServiceForDataStore(typeRegistrationService, DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
        // These three data-store keys are the same ones used for the schema providers just above.
        // A store added there needs a matching command-service registration here, under the same
        // key, so that commands such as table creation can locate its schema.
        _ = DataLayerAdoNetRegistrationFactory.RegisterDataManipulationCommandServiceForDataStore(typeRegistrationService, DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);
        _ = DataLayerAdoNetRegistrationFactory.RegisterDataManipulationCommandServiceForDataStore(typeRegistrationService, DependencyRegistrationDataAccessServiceTsql.DataStoreAuditTrail);
    }
}
