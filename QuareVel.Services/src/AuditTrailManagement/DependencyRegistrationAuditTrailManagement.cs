/*
 * Binds the audit trail management contracts to their implementations through the given type
 * registration service. The global information storage service is registered as a singleton, so
 * one instance is shared. The configuration load and save services and the session list, data
 * entry list and DTO information load and save services are registered per lifetime scope, so each
 * scope resolves its own instance. Each registration is independent of the others, so the order of
 * the calls does not matter, and a new service needs only one more line in the same form.
 */
namespace QuareVel.AuditTrailManagement;

/// <summary>
/// Provides functionality to register dependencies.
/// </summary>
internal static class DependencyRegistrationAuditTrailManagement
{
    /// <summary>
    /// Registers the dependencies.
    /// </summary>
    /// <param name="typeRegistrationService">
    /// Provides a service to register types. This parameter can not be <b>null</b>.
    /// </param>
    internal static void Register(IoC.Contracts.Services.ITypeRegistrationService typeRegistrationService)
    {
        // The argument is checked before any registration is attempted, so a null service throws
        // ArgumentNullException without registering any contract at all.
        if (typeRegistrationService is null)
            throw new ArgumentNullException(nameof(typeRegistrationService));

        // AuditTrailGlobalInformationStorageService
        typeRegistrationService.TryRegisterTypeAsSingleton<AuditTrail.Contracts.Services.IAuditTrailGlobalInformationStorageService, AuditTrailGlobalInformationStorageService>();

        // LoadAuditTrailConfigurationSettingsService
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<Configuration.Contracts.Services.ILoadConfigurationService<AuditTrail.Contracts.Model.Settings.AuditTrailConfigurationSettings>, LoadAuditTrailConfigurationSettingsService>();

        // SaveAuditTrailConfigurationSettingsService
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<Configuration.Contracts.Services.ISaveConfigurationService<AuditTrail.Contracts.Model.Settings.AuditTrailConfigurationSettings>, SaveAuditTrailConfigurationSettingsService>();


        // AuditTrailSessionListLoadService
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<AuditTrail.Business.Contracts.Services.ILoadAuditTrailSessionListService, AuditTrailSessionListLoadService>();

        // AuditTrailDataEntryListLoadService
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<AuditTrail.Business.Contracts.Services.ILoadAuditTrailDataEntryListService, AuditTrailDataEntryListLoadService>();

        // DtoAuditTrailInformationLoadService
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<AuditTrail.Business.Contracts.Services.ILoadDtoAuditTrailInformationService, DtoAuditTrailInformationLoadService>();

        // DtoAuditTrailInformationSaveService
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<AuditTrail.Business.Contracts.Services.ISaveDtoAuditTrailInformationService, DtoAuditTrailInformationSaveService>();
    }
}
