/*
 * Registers the data-exchange-management data access contracts with their T-SQL implementations
 * through the IoC type registration service. There are five registrations, all at lifetime scope:
 * load, add, delete and change for DataExchangeConfigurationPreset, plus the Oz7 export loader.
 */
using System;
using QuareVel.DataAccessLayer.Contracts.DataExchangeManagement.Services;
using QuareVel.DataAccessLayer.Contracts.DataExchangeManagement.Services.Oz7;
using QuareVel.DataAccessLayer.Tsql.DataExchangeManagement.Oz7;
using QuareVel.IoC.Contracts.Services;

namespace QuareVel.DataAccessLayer.Tsql.DataExchangeManagement
{
    internal static class DependencyRegistrationDataExchangeManagementDataAccessLayer
    {
        public static void RegisterDataExchangeManagementServices(ITypeRegistrationService typeRegistrationService)
        {
            // A null registration service is rejected before any registration is attempted.
            if (typeRegistrationService == null)
            {
                throw new ArgumentNullException(nameof(typeRegistrationService));
            }

            // Each registration maps a contract interface to its implementation through the
            // TryRegisterTypeAsLifetimeScope method, using the lifetime scope.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadDataExchangeConfigurationPresetListDataAccessService, DataExchangeConfigurationPresetListDataAccessLoadService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IAddDataExchangeConfigurationPresetDataAccessService, DataExchangeConfigurationPresetAddDataAccessService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDeleteDataExchangeConfigurationPresetDataAccessService, DataExchangeConfigurationPresetDeleteDataAccessService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IChangeDataExchangeConfigurationPresetDataAccessService, DataExchangeConfigurationPresetChangeDataAccessService>();

            // The Oz7 export loader is registered alongside the preset services, in the same
            // lifetime scope.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadOz7ExportDataAccessService, LoadOz7ExportDataAccessService>();
        }
    }
}
