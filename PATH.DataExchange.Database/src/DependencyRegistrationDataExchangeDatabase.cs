/*
 * Maps IStoreDataExchangeResultSetService to DataExchangeResultSetStoreImportService on the given
 * type registration service, using its lifetime-scope registration.
 */
using QuareVel.DataExchange.Contracts.Services.DataExchangeResultSets;
using PATH.DataExchange.Database.Services;
using QuareVel.IoC.Contracts.Services;
using System;

namespace PATH.DataExchange.Database {
    public static class DependencyRegistrationDataExchangeDatabase {
        public static void Register(ITypeRegistrationService typeRegistrationService) {
            // A null argument throws ArgumentNullException here, before the registration call
            // below would dereference it.
            if (typeRegistrationService == null) {
                throw new ArgumentNullException(nameof(typeRegistrationService));
            }

            // Data store services

            typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<IStoreDataExchangeResultSetService, DataExchangeResultSetStoreImportService>();
        }
    }
}
