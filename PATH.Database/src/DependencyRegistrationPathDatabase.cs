/*
 * Registers the column type map, the per-model column map and the schema creation services with
 * the container, all in lifetime scope. The generic contracts are registered as open generic types
 * rather than as one registration per model.
 */
using PATH.Database.Contracts.Services.Map;
using PATH.Database.Contracts.Services.Schema;
using PATH.Database.Services.Map;
using PATH.Database.Services.Schema;
using QuareVel.IoC.Contracts.Services;
using System;

namespace PATH.Database
{
    public static class DependencyRegistrationPathDatabase
    {
        public static void RegisterServices(ITypeRegistrationService typeRegistrationService)
        {
            // A null registration service fails here, before any registration is made.
            if (typeRegistrationService == null)
                throw new ArgumentNullException(nameof(typeRegistrationService));

            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideDatabaseColumnTypeMapService, DatabaseColumnTypeMapProviderService>();
            // Open generic pair: a request for the contract closed over a model type is served by
            // the implementation closed over the same type.
            typeRegistrationService.TryRegisterGenericTypeAsLifetimeScope(typeof(IProvideDatabaseColumnMapService<>), typeof(PropertyNameToColumnNameMapService<>));

            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ICreateDatabaseSchemaDefinitionService, DatabaseSchemaCreationService>();
            typeRegistrationService.TryRegisterGenericTypeAsLifetimeScope(typeof(ICreateDatabaseSchemaDefinitionService<>), typeof(DatabaseSchemaCreationService<>));
        }
    }
}
