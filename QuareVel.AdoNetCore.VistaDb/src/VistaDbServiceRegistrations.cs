/*
 * Registers the VistaDB implementations of the data access contracts with the supplied type
 * registration service, and stores the database signature in a static property. Services that do
 * not depend on a particular store get one registration keyed by the database signature.
 * Store-bound services get one registration per data store, each with a dataStoreId parameter, so
 * each store gets its own instance. Most services are registered twice: once under their contract
 * interface and once under their own concrete type. RegisterServices must run before anything
 * resolves these services.
 */
using System;

using QuareVel.AdoNetCore.Contracts.Services.Adapter;
using QuareVel.AdoNetCore.Contracts.Services.Command;
using QuareVel.AdoNetCore.Contracts.Services.Connection;
using QuareVel.AdoNetCore.Contracts.Services.DatabaseUpdate;
using QuareVel.AdoNetCore.Contracts.Services.DataReader;
using QuareVel.AdoNetCore.Contracts.Services.DataSet;
using QuareVel.AdoNetCore.Contracts.Services.Entities;
using QuareVel.AdoNetCore.Contracts.Services.Templates;
using QuareVel.AdoNetCore.VistaDb.Services.Adapter;
using QuareVel.AdoNetCore.VistaDb.Services.Command;
using QuareVel.AdoNetCore.VistaDb.Services.Connection;
using QuareVel.AdoNetCore.VistaDb.Services.DatabaseUpdate;
using QuareVel.AdoNetCore.VistaDb.Services.DataReader;
using QuareVel.AdoNetCore.VistaDb.Services.DataSet;
using QuareVel.AdoNetCore.VistaDb.Services.DataStore;
using QuareVel.AdoNetCore.VistaDb.Services.Entity;
using QuareVel.AdoNetCore.VistaDb.Services.Maintenance;
using QuareVel.AdoNetCore.VistaDb.Services.Templates;

using QuareVel.DataStore.Contracts.Services;
using QuareVel.IoC.Contracts.Model;
using QuareVel.IoC.Contracts.Services;

namespace QuareVel.AdoNetCore.VistaDb {

    /// <summary>
    /// Type registrations for vistaDb implementations of the ado net core library.
    /// </summary>
    public static class VistaDbServiceRegistrations {

        /// <summary>
        /// Gets or sets the signature of the vistaDb database servie.
        /// </summary>
        public static Guid VistaDbSignature { get; private set; }

        /// <summary>
        /// Registers all services in the specified type registration service.
        /// </summary>
        /// <exception cref="ArgumentNullException"></exception>
        public static void RegisterServices(ITypeRegistrationService typeRegistrationService, Guid vistaDbDatabaseSignature, Guid patientAndTestDataStoreSignature, Guid configurationDataStoreSignature, Guid auditTrailDataStoreSignature)
        {
            // The null check comes before any state changes, so a null registration service leaves
            // VistaDbSignature as it was and registers nothing.
            if (typeRegistrationService == null) {
                throw new ArgumentNullException(nameof(typeRegistrationService));
            }

            // Set before any registration runs, and overwritten on every call. If a later
            // registration throws, the new signature has already replaced the old one.
            VistaDbSignature = vistaDbDatabaseSignature;

            // Store-independent services follow one pattern: the interface is keyed by the
            // database signature alone, so one adapter service serves all three stores for this
            // database.
            typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<ICreateDataAdapterService, VistaDbDataAdapterCreationService>(vistaDbDatabaseSignature);

            // The concrete type is also registered, with no key, so code can ask for the VistaDB
            // class directly instead of going through the interface.
            typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<VistaDbDataAdapterCreationService, VistaDbDataAdapterCreationService>();

            // Store-bound registrations pass dataStoreId as a named parameter and use a tuple key
            // of (database signature, store signature). With three stores this creates three
            // distinct keys, each yielding an executor built for one store. Two equal store
            // signatures would produce the same tuple, and the outcome then depends on the
            // registration service.
            typeRegistrationService
                .TryRegisterTypeWithParametersAsLifetimeScope<IExecuteDbCommandService, VistaDbCommandExecutionService>([TypeRegistrationParameter.Create("dataStoreId", patientAndTestDataStoreSignature)], (vistaDbDatabaseSignature, patientAndTestDataStoreSignature));

            typeRegistrationService
                .TryRegisterTypeWithParametersAsLifetimeScope<IExecuteDbCommandService, VistaDbCommandExecutionService>([TypeRegistrationParameter.Create("dataStoreId", configurationDataStoreSignature)], (vistaDbDatabaseSignature, configurationDataStoreSignature));

            typeRegistrationService
                .TryRegisterTypeWithParametersAsLifetimeScope<IExecuteDbCommandService, VistaDbCommandExecutionService>([TypeRegistrationParameter.Create("dataStoreId", auditTrailDataStoreSignature)], (vistaDbDatabaseSignature, auditTrailDataStoreSignature));

            // The concrete self-registrations are keyed by the store signature alone, not by the
            // tuple. A lookup of the concrete class therefore needs only the store's signature,
            // while an interface lookup needs both signatures.
            typeRegistrationService
                .TryRegisterTypeWithParametersAsLifetimeScope<VistaDbCommandExecutionService, VistaDbCommandExecutionService>([TypeRegistrationParameter.Create("dataStoreId", patientAndTestDataStoreSignature)], patientAndTestDataStoreSignature);

            typeRegistrationService
                .TryRegisterTypeWithParametersAsLifetimeScope<VistaDbCommandExecutionService, VistaDbCommandExecutionService>([TypeRegistrationParameter.Create("dataStoreId", configurationDataStoreSignature)], configurationDataStoreSignature);

            typeRegistrationService
                .TryRegisterTypeWithParametersAsLifetimeScope<VistaDbCommandExecutionService, VistaDbCommandExecutionService>([TypeRegistrationParameter.Create("dataStoreId", auditTrailDataStoreSignature)], auditTrailDataStoreSignature);

            // Command creation does not depend on a store, so it follows the single-key pattern.
            // The matching unkeyed concrete registration comes next.
            typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<ICreateDbCommandService, VistaDbCommandCreationService>(vistaDbDatabaseSignature);

            typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<VistaDbCommandCreationService, VistaDbCommandCreationService>();

            typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<ICreateDbCommandParameterService, VistaDbCommandParameterCreationService>(vistaDbDatabaseSignature);

            typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<VistaDbCommandParameterCreationService, VistaDbCommandParameterCreationService>();

            // Default command parameters are shared across stores, so they use a single
            // registration keyed by the database signature plus an unkeyed concrete one.
            typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<IAddDefaultCommandParametersService, VistaDbDefaultCommandParametersAddService>(vistaDbDatabaseSignature);

            typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<VistaDbDefaultCommandParametersAddService, VistaDbDefaultCommandParametersAddService>();

            // The connection provider is store-independent, so it has one interface registration
            // rather than one per store.
            typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<IProvideDbConnectionService, VistaDbConnectionProviderService>(vistaDbDatabaseSignature);

            // Unlike the other concrete self-registrations of store-independent services, this one
            // carries the database signature as its key. Resolving the concrete class must
            // therefore supply that key, not use an unkeyed lookup.
            typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<VistaDbConnectionProviderService, VistaDbConnectionProviderService>(vistaDbDatabaseSignature);

            // This connection-information service is registered only under its interface, with no
            // concrete self-registration. Resolving the VistaDB class directly depends on how the
            // container handles unregistered types.
            typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<IDbConnectionInformationService, VistaDbDbConnectionInformationService>(vistaDbDatabaseSignature);

            // Data readers are store-bound, like command execution. The interface registrations
            // use (database, store) tuple keys with a dataStoreId parameter, and the concrete ones
            // that follow use the store key alone.
            typeRegistrationService
                .TryRegisterTypeWithParametersAsLifetimeScope<ICreateDataReaderService, VistaDbDataReaderCreationService>([TypeRegistrationParameter.Create("dataStoreId", patientAndTestDataStoreSignature)], (vistaDbDatabaseSignature, patientAndTestDataStoreSignature));

            typeRegistrationService
                .TryRegisterTypeWithParametersAsLifetimeScope<ICreateDataReaderService, VistaDbDataReaderCreationService>([TypeRegistrationParameter.Create("dataStoreId", configurationDataStoreSignature)], (vistaDbDatabaseSignature, configurationDataStoreSignature));

            typeRegistrationService
                .TryRegisterTypeWithParametersAsLifetimeScope<ICreateDataReaderService, VistaDbDataReaderCreationService>([TypeRegistrationParameter.Create("dataStoreId", auditTrailDataStoreSignature)], (vistaDbDatabaseSignature, auditTrailDataStoreSignature));

            typeRegistrationService
                .TryRegisterTypeWithParametersAsLifetimeScope<VistaDbDataReaderCreationService, VistaDbDataReaderCreationService>([TypeRegistrationParameter.Create("dataStoreId", patientAndTestDataStoreSignature)], patientAndTestDataStoreSignature);

            typeRegistrationService
                .TryRegisterTypeWithParametersAsLifetimeScope<VistaDbDataReaderCreationService, VistaDbDataReaderCreationService>([TypeRegistrationParameter.Create("dataStoreId", configurationDataStoreSignature)], configurationDataStoreSignature);

            typeRegistrationService
                .TryRegisterTypeWithParametersAsLifetimeScope<VistaDbDataReaderCreationService, VistaDbDataReaderCreationService>([TypeRegistrationParameter.Create("dataStoreId", auditTrailDataStoreSignature)], auditTrailDataStoreSignature);

            // Data set creation is store-independent, so it has one interface registration keyed
            // by the database signature and one unkeyed concrete registration.
            typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<ICreateDataSetService, VistaDbDataSetCreationService>(vistaDbDatabaseSignature);

            typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<VistaDbDataSetCreationService, VistaDbDataSetCreationService>();

            // The data store provider is registered per store, but only under its interface. Its
            // concrete class has no self-registration here.
            typeRegistrationService
                .TryRegisterTypeWithParametersAsLifetimeScope<IProvideDataStoreService, VistaDbDataSourceProviderService>(
                    [TypeRegistrationParameter.Create("dataStoreId", patientAndTestDataStoreSignature)],
                    (vistaDbDatabaseSignature, patientAndTestDataStoreSignature)
                );

            typeRegistrationService
                .TryRegisterTypeWithParametersAsLifetimeScope<IProvideDataStoreService, VistaDbDataSourceProviderService>([TypeRegistrationParameter.Create("dataStoreId", configurationDataStoreSignature)], (vistaDbDatabaseSignature, configurationDataStoreSignature));

            typeRegistrationService
                .TryRegisterTypeWithParametersAsLifetimeScope<IProvideDataStoreService, VistaDbDataSourceProviderService>([TypeRegistrationParameter.Create("dataStoreId", auditTrailDataStoreSignature)], (vistaDbDatabaseSignature, auditTrailDataStoreSignature));

            // Open generic registrations map the contract to the VistaDB implementation for any
            // type argument. The dataStoreId parameter and the tuple key work as for the
            // non-generic store-bound services, so a closed IProvideEntitiesService of any entity
            // type is resolved per store.
            typeRegistrationService
                .TryRegisterGenericTypeWithParametersAsLifetimeScope(typeof(IProvideEntitiesService<>), typeof(VistaDbEntitiesProviderService<>), [TypeRegistrationParameter.Create("dataStoreId", patientAndTestDataStoreSignature)], (vistaDbDatabaseSignature, patientAndTestDataStoreSignature));

            typeRegistrationService
                .TryRegisterGenericTypeWithParametersAsLifetimeScope(typeof(IProvideEntitiesService<>), typeof(VistaDbEntitiesProviderService<>), [TypeRegistrationParameter.Create("dataStoreId", configurationDataStoreSignature)], (vistaDbDatabaseSignature, configurationDataStoreSignature));

            typeRegistrationService
                .TryRegisterGenericTypeWithParametersAsLifetimeScope(typeof(IProvideEntitiesService<>), typeof(VistaDbEntitiesProviderService<>), [TypeRegistrationParameter.Create("dataStoreId", auditTrailDataStoreSignature)], (vistaDbDatabaseSignature, auditTrailDataStoreSignature));

            // The open generic concrete type is keyed by the store signature alone, matching the
            // key scheme of the non-generic concrete registrations.
            typeRegistrationService
                .TryRegisterGenericTypeWithParametersAsLifetimeScope(typeof(VistaDbEntitiesProviderService<>), typeof(VistaDbEntitiesProviderService<>), [TypeRegistrationParameter.Create("dataStoreId", patientAndTestDataStoreSignature)], patientAndTestDataStoreSignature);

            typeRegistrationService
                .TryRegisterGenericTypeWithParametersAsLifetimeScope(typeof(VistaDbEntitiesProviderService<>), typeof(VistaDbEntitiesProviderService<>), [TypeRegistrationParameter.Create("dataStoreId", configurationDataStoreSignature)], configurationDataStoreSignature);

            typeRegistrationService
                .TryRegisterGenericTypeWithParametersAsLifetimeScope(typeof(VistaDbEntitiesProviderService<>), typeof(VistaDbEntitiesProviderService<>), [TypeRegistrationParameter.Create("dataStoreId", auditTrailDataStoreSignature)], auditTrailDataStoreSignature);

            // Hash set providers follow the same per-store generic pattern as entity providers.
            // There are three interface registrations with tuple keys, then three concrete ones
            // keyed by store.
            typeRegistrationService
                .TryRegisterGenericTypeWithParametersAsLifetimeScope(typeof(IProvideHashSetService<>), typeof(VistaDbHashsetProviderService<>), [TypeRegistrationParameter.Create("dataStoreId", patientAndTestDataStoreSignature)], (vistaDbDatabaseSignature, patientAndTestDataStoreSignature));

            typeRegistrationService
                .TryRegisterGenericTypeWithParametersAsLifetimeScope(typeof(IProvideHashSetService<>), typeof(VistaDbHashsetProviderService<>), [TypeRegistrationParameter.Create("dataStoreId", configurationDataStoreSignature)], (vistaDbDatabaseSignature, configurationDataStoreSignature));

            typeRegistrationService
                .TryRegisterGenericTypeWithParametersAsLifetimeScope(typeof(IProvideHashSetService<>), typeof(VistaDbHashsetProviderService<>), [TypeRegistrationParameter.Create("dataStoreId", auditTrailDataStoreSignature)], (vistaDbDatabaseSignature, auditTrailDataStoreSignature));

            typeRegistrationService
                .TryRegisterGenericTypeWithParametersAsLifetimeScope(typeof(VistaDbHashsetProviderService<>), typeof(VistaDbHashsetProviderService<>), [TypeRegistrationParameter.Create("dataStoreId", patientAndTestDataStoreSignature)], patientAndTestDataStoreSignature);

            typeRegistrationService
                .TryRegisterGenericTypeWithParametersAsLifetimeScope(typeof(VistaDbHashsetProviderService<>), typeof(VistaDbHashsetProviderService<>), [TypeRegistrationParameter.Create("dataStoreId", configurationDataStoreSignature)], configurationDataStoreSignature);

            typeRegistrationService
                .TryRegisterGenericTypeWithParametersAsLifetimeScope(typeof(VistaDbHashsetProviderService<>), typeof(VistaDbHashsetProviderService<>), [TypeRegistrationParameter.Create("dataStoreId", auditTrailDataStoreSignature)], auditTrailDataStoreSignature);

            // Simple entity providers repeat the generic per-store pattern. Keeping all three
            // store signatures here aligns them with the entity and hash set providers, so a store
            // listed in one group is resolvable in the others.
            typeRegistrationService
                .TryRegisterGenericTypeWithParametersAsLifetimeScope(typeof(IProvideSimpleEntitiesService<>), typeof(VistaDbSimpleEntitiesProviderService<>), [TypeRegistrationParameter.Create("dataStoreId", patientAndTestDataStoreSignature)], (vistaDbDatabaseSignature, patientAndTestDataStoreSignature));

            typeRegistrationService
                .TryRegisterGenericTypeWithParametersAsLifetimeScope(typeof(IProvideSimpleEntitiesService<>), typeof(VistaDbSimpleEntitiesProviderService<>), [TypeRegistrationParameter.Create("dataStoreId", configurationDataStoreSignature)], (vistaDbDatabaseSignature, configurationDataStoreSignature));

            typeRegistrationService
                .TryRegisterGenericTypeWithParametersAsLifetimeScope(typeof(IProvideSimpleEntitiesService<>), typeof(VistaDbSimpleEntitiesProviderService<>), [TypeRegistrationParameter.Create("dataStoreId", auditTrailDataStoreSignature)], (vistaDbDatabaseSignature, auditTrailDataStoreSignature));

            typeRegistrationService
                .TryRegisterGenericTypeWithParametersAsLifetimeScope(typeof(VistaDbSimpleEntitiesProviderService<>), typeof(VistaDbSimpleEntitiesProviderService<>), [TypeRegistrationParameter.Create("dataStoreId", patientAndTestDataStoreSignature)], patientAndTestDataStoreSignature);

            typeRegistrationService
                .TryRegisterGenericTypeWithParametersAsLifetimeScope(typeof(VistaDbSimpleEntitiesProviderService<>), typeof(VistaDbSimpleEntitiesProviderService<>), [TypeRegistrationParameter.Create("dataStoreId", configurationDataStoreSignature)], configurationDataStoreSignature);

            typeRegistrationService
                .TryRegisterGenericTypeWithParametersAsLifetimeScope(typeof(VistaDbSimpleEntitiesProviderService<>), typeof(VistaDbSimpleEntitiesProviderService<>), [TypeRegistrationParameter.Create("dataStoreId", auditTrailDataStoreSignature)], auditTrailDataStoreSignature);

            // SQL statement templates are shared by all stores, so there is one interface
            // registration keyed by the database signature and one unkeyed concrete registration.
            typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<IProvideSqlStatementTemplateService, VistaDbSqlStatementTemplateProviderService>(vistaDbDatabaseSignature);

            typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<VistaDbSqlStatementTemplateProviderService, VistaDbSqlStatementTemplateProviderService>();

            // The file backup, pack and update-script services are registered only under their
            // interfaces, keyed by the database signature, with no concrete self-registrations.
            typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<IProvideLocalDataStoreFileBackupService, VistaDbDataStoreFileBackupService>(vistaDbDatabaseSignature);

            typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<IPackLocalDataStoreService, PackVistaDbDataStoreService>(vistaDbDatabaseSignature);

            // Update-script generation is keyed only by the database signature, so one generator
            // instance is shared by all three stores.
            typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<IProvideDatabaseUpdateScriptGenerationService, VistaDbDatabaseUpdateScriptGenerationService>(vistaDbDatabaseSignature);

            // The file watchers are the only singletons registered here; every other service uses
            // lifetime scope. Each store gets one watcher for the whole container lifetime, keyed
            // by its store signature and given that signature as its dataStoreId. A watcher
            // created this way keeps its state across scopes.
            typeRegistrationService
                .TryRegisterTypeWithParametersAsSingleton<WatchVistaDbFilesService, WatchVistaDbFilesService>(
                    [TypeRegistrationParameter.Create("dataStoreId", patientAndTestDataStoreSignature)],
                    patientAndTestDataStoreSignature
                );

            // This is the configuration store's watcher, with the same singleton lifetime and
            // store-signature key as the first one.
            typeRegistrationService.TryRegisterTypeWithParametersAsSingleton<WatchVistaDbFilesService, WatchVistaDbFilesService>(
                [TypeRegistrationParameter.Create("dataStoreId", configurationDataStoreSignature)],
                configurationDataStoreSignature
            );


            // This is the audit trail store's watcher. With three calls, exactly one singleton
            // watcher is registered for each of the three signatures passed in.
            typeRegistrationService.TryRegisterTypeWithParametersAsSingleton<WatchVistaDbFilesService, WatchVistaDbFilesService>(
                [TypeRegistrationParameter.Create("dataStoreId", auditTrailDataStoreSignature)],
                auditTrailDataStoreSignature
            );
        }
    }
}
