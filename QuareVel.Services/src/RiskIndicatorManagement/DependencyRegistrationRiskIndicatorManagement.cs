/*
 * Registers the risk indicator management services, each with lifetime-scope registration. The
 * group covers message ids, risk indicator loading, saving, translations, deleting, summaries and
 * seeding, plus the patient-level counterparts.
 */
namespace QuareVel.RiskIndicatorManagement
{
    using System;
    using ApplicationManagement.Contracts.Services;
    using IoC.Contracts.Services;
    using Services.Seeds;
    using Infrastructure;
    using RiskIndicatorManagement.Contracts.Services;
    using Model;
    using Services;


    internal static class DependencyRegistrationRiskIndicatorManagement
    {
        internal static void Register(ITypeRegistrationService typeRegistrationService)
        {
            // The null check comes before the first registration, so a null argument fails without
            // registering anything.
            if (typeRegistrationService == null) throw new ArgumentNullException(nameof(typeRegistrationService));

            // Several implementations of this interface can be registered, and the category id
            // passed here marks this one. Consumers such as SaveSiteFacilityConfigurationService
            // receive the whole array and pick one by MessageCategoryId.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideMessageIdInformationService, RiskIndicatorManagementMessageIdInformationService>(QuareVel.RiskIndicatorManagement.Model.RiskIndicatorManagementMessageIds.CategoryId);
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadRiskIndicatorListService, LoadRiskIndicatorService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ISaveDtoRiskIndicatorTranslationsService, SaveDtoRiskIndicatorTranslationsService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ISaveRiskIndicatorService, SaveRiskIndicatorService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDeleteRiskIndicatorService, DeleteRiskIndicatorService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideRiskIndicatorSummaryService, RiskIndicatorSummaryService>();
            // It is registered under a signature id, so this seeder can sit beside other
            // ISeedDataService implementations.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ISeedDataService, SeedRiskIndicatorService>(ServiceSignature.RiskIndicatorDataSeedingService);
            // The seed provider is keyed by the factory-default signature. A seeder that resolves
            // providers by id, as SeedSiteService does for sites, finds it only when passed that
            // id.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideRiskIndicatorSeedsService, AnnaRiskIndicatorSeedsProviderService>(Signatures.FactoryDefaultSettings);
            
            // Patient-level services follow; DeletePatientRiskIndicatorService below implements
            // the delete interface.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadPatientRiskIndicatorListService, LoadPatientRiskIndicatorService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ISavePatientRiskIndicatorService, SavePatientRiskIndicatorService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDeletePatientRiskIndicatorService, DeletePatientRiskIndicatorService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadMissingPatientRiskIndicatorService, LoadMissingPatientRiskIndicatorService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvidePatientRiskIndicatorSummaryService, PatientRiskIndicatorSummaryService>();        
        }
    }
}
