/*
 * Registers the data store services with the container. Two connection information providers are
 * registered under storage-type ids, one for the internal settings storage and one for the
 * configuration file. The connection string service and the factory service are registered per
 * lifetime scope. The storage-type selector is registered as a singleton, so one selected storage
 * type is shared by every scope.
 */
using QuareVel.DataStore.Contracts.Services;
using QuareVel.DataStore.Services;
using QuareVel.IoC.Contracts.Services;

namespace QuareVel.DataStore;

public class DependencyRegistrationsDataStoreServices
{
    public static void RegisterServices(ITypeRegistrationService typeRegistrationService)
    {
        // A null registration service fails immediately, before any registration is attempted.
        if (typeRegistrationService == null)
        {
            throw new ArgumentNullException(nameof(typeRegistrationService));
        }

        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideDataStoreConnectionInformationService, InternalStoreDataStoreConnectionInformationService>(Model.Constants.DataStoreConnectionInformationStorageTypeInternalStorage);
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideDataStoreConnectionInformationService, DataStoreConnectionInformationProviderService>(Model.Constants.DataStoreConnectionInformationStorageTypeConfigurationFile);
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideDataStoreConnectionStringService, DataStoreConnectionStringProviderService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideDataStoreFactoryService, DataStoreProviderFactoryService>();
        // Singleton so that a storage type chosen through Set is seen by factories created in any
        // later scope.
        typeRegistrationService.TryRegisterTypeAsSingleton<IProvideConnectionInformationStorageTypeService, DataStoreConnectionInformationStorageTypeProviderService>();
    }
}
