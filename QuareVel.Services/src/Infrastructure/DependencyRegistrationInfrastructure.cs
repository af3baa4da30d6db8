/*
 * Wires this assembly's infrastructure services into the dependency container through one static
 * Register call, which has to run before any of these contracts are resolved. Each registration
 * pairs a contract with an implementation and a lifetime. The messaging container manager and the
 * device-change listener are singletons, so every consumer shares one registry of message sources
 * and one WMI watcher. The open generic messaging service is per dependency, so each resolution
 * yields a new container, and the other services are lifetime scoped. Keyed registrations, such as
 * the connection-information provider keyed by its storage-type constant, let one contract carry
 * several implementations chosen by key.
 */
using System;

using QuareVel.AuditTrail.DataAccessLayer.Contracts.Services;
using QuareVel.Device.Communication.Contracts.HostDevice;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Infrastructure.DatabaseAuditTrail;
using QuareVel.Infrastructure.DatabaseUpdate;
using QuareVel.Infrastructure.HostDevice;
using QuareVel.Infrastructure.ConnectionInfo;
using QuareVel.Infrastructure.Messaging;
using QuareVel.Infrastructure.Shell;
using QuareVel.Infrastructure.Transactions;
using QuareVel.Infrastructure.Transactions.Contracts;
using QuareVel.JobManagement;
using QuareVel.JobManagement.Services;
using QuareVel.Messaging.Contracts.Services;
using QuareVel.DataStore.Contracts.Services;

using static QuareVel.Constants;
using static QuareVel.Signatures;

namespace QuareVel.Infrastructure
{
    internal static class DependencyRegistrationInfrastructure
    {
        internal static void Register(ITypeRegistrationService typeRegistrationService)
        {
            // Rejecting a null registrar up front makes the failure name the argument, instead of
            // surfacing as a NullReferenceException on the first registration.
            if (typeRegistrationService is null)
            {
                throw new ArgumentNullException(nameof(typeRegistrationService));
            }

            // Register singleton services
            typeRegistrationService.TryRegisterTypeAsSingleton<IMessagingContainerManagerService, MessagingContainerManagerService>();
            // As a singleton, the one watcher this service starts is shared by every consumer that
            // subscribes to device-change events.
            typeRegistrationService.TryRegisterTypeAsSingleton<IProvideHostConnectedDeviceChangeEventService, WmiHostConnectedDeviceChangeEventProviderService>();

            // Register generic types
            typeRegistrationService.TryRegisterGenericTypeAsPerDependency(typeof(IMessagingService<>), typeof(MessagingService<>));

            // Register services with lifetime scopes
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ITransactionScope,TransactionScopeWrapper>();
            // Lifetime-scoped services are created once per scope and shared by everything
            // resolved within that scope.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IOpenFileInExternalProcessService,OpenFileInExternalProcessService>();
            // The same implementation is registered under two keys, so it can be resolved either
            // by the DataStoreMaintenanceJob constant or by JobExecutionType.LowLevelMaintenance.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideAsyncJobService,DatabaseUpdateJobProviderService>(DataStoreMaintenanceJob);
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideAsyncJobService,DatabaseUpdateJobProviderService>(JobExecutionType.LowLevelMaintenance);
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideRunDatabaseUpdateService, RunDatabaseUpdateProviderService>();

            // Register database audit trail services
            typeRegistrationService.TryRegisterTypeAsSingleton<IProvideAuditTrailDbCommandExecutionParametersFactoryService, AuditTrailDbCommandExecutionParametersFactoryProviderService>();
            // The factory is shared for the whole application, while the parameters provider is
            // created anew for each scope.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideAuditTrailDbCommandExecutionParametersService, ConfigurationSettingDependentAuditTrailDbCommandExecutionParametersProviderService>();

            // Register connection info services
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideDataStoreConnectionInformationService, WindowsRegistryDataStoreConnectionInformationProviderService>(Constants.DataStoreConnectionInformationStorageTypeWindowsRegistry);
        }
    }
}
