/*
 * Registers the data exchange management services with the type registration service at
 * application startup, each with lifetime-scope lifetime. Some registrations carry a key. The
 * message id service is keyed by the message category id. Three providers of supported preset
 * types share one interface and are keyed by application branding, so the container holds one
 * implementation per brand.
 */
using QuareVel.ApplicationManagement.Model;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.DataExchangeManagement.Model;
using QuareVel.DataExchangeManagement.Services;
using QuareVel.Infrastructure;
using QuareVel.IoC.Contracts.Services;
using System;

namespace QuareVel.DataExchangeManagement;
#region ***DependencyRegistrationDataExchangeManagement***********************************************************
/// <summary>
/// Service implementation to register types into the <see cref="ITypeRegistrationService"/>
/// that are related with the component <see cref="T:QuareVel.DataExchangeManagement.Model"/>,
/// during the startup process of the application. 
/// </summary>
internal static class DependencyRegistrationDataExchangeManagement
{
    #region methods
    #region internal
    #region Register
    /// <summary>
    /// Registers the types into the <paramref name="typeRegistrationService"/>.
    /// </summary>
    /// <param name="typeRegistrationService">An instance of the registration service to register types.</param>
    /// <exception cref="ArgumentNullException"><paramref name="typeRegistrationService"/> is <c>null</c>.</exception>
    internal static void Register(ITypeRegistrationService typeRegistrationService)
    {
        // Throws before anything is registered, so a null service never leaves a partial set of
        // registrations behind.
        if (typeRegistrationService is null)
            throw new ArgumentNullException(nameof(typeRegistrationService));

        // The key is the same CategoryId that DataExchangeManagementMessageIdInformationService
        // reports as its MessageCategoryId, so a lookup by category resolves the service that
        // turns these message ids into text.
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideMessageIdInformationService, DataExchangeManagementMessageIdInformationService>(DataExchangeManagementMessageIds.CategoryId);

        // Each preset service resolves its data store per call and wraps its data access work in
        // its own transaction, so these registrations need no shared state between them.
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadDataExchangeConfigurationPresetListService, LoadAllDataExchangeConfigurationPresetService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadDataExchangeConfigurationService, LoadDataExchangeConfigurationService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<ISaveDataExchangeConfigurationPresetService, SaveDataExchangeConfigurationPresetService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDeleteDataExchangeConfigurationPresetService, DeleteDataExchangeConfigurationPresetService>();


        // Load and save of the favourite system configuration are registered under the generic
        // configuration interfaces, closed on DataExchangeFavoriteSystemConfiguration.
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadConfigurationService<DataExchangeFavoriteSystemConfiguration>, LoadDataExchangeFavoriteSystemConfigurationService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<ISaveConfigurationService<DataExchangeFavoriteSystemConfiguration>, SaveDataExchangeFavoriteSystemConfigurationService>();


        // The branding key picks the list. Zalrorio gets five signatures, Jaltatec gets the same
        // list without DataExchangeZalrorioAudble (four), and QuareVel gets only
        // DataExchangeAnnaXimple.
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideSupportedDataExchangePresetTypesService, ZalrorioSupportedDataExchangePresetTypesProviderService>(ApplicationBranding.Zalrorio);
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideSupportedDataExchangePresetTypesService, JaltatecSupportedDataExchangePresetTypesProviderService>(ApplicationBranding.Jaltatec);
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideSupportedDataExchangePresetTypesService, PathSupportedDataExchangePresetTypesProviderService>(ApplicationBranding.QuareVel);
    }
    #endregion
    #endregion
    #endregion
}
#endregion
