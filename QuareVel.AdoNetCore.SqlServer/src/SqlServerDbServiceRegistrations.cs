/*
 * Registers the SQL Server implementations of the ADO.NET service contracts with a type
 * registration service, using one static method that makes every registration in a fixed order.
 * Services that work the same for every store are registered under their interface, keyed by the
 * server signature alone, and most are also registered under their concrete class with no key.
 * Services that work against one data store are registered three times, once per store signature,
 * each time with a Guid parameter named dataStoreId set to that store's signature. For these, the
 * interface is keyed by the pair of server and store signatures and the concrete class by the
 * store signature alone. The generic entity, hash set and simple entity providers follow the same
 * per-store scheme with open generic types, and because nothing is resolved here, this method must
 * run before anything asks the registration service for these services.
 */
using QuareVel.AdoNetCore.Contracts.Services.Command;
using QuareVel.AdoNetCore.Contracts.Services.Connection;
using QuareVel.AdoNetCore.Contracts.Services.Adapter;
using QuareVel.AdoNetCore.Contracts.Services.DataReader;
using QuareVel.AdoNetCore.Contracts.Services.DataSet;
using QuareVel.AdoNetCore.Contracts.Services.Entities;
using QuareVel.AdoNetCore.Contracts.Services.Templates;
using QuareVel.AdoNetCore.SqlServer.Services.Adapter;
using QuareVel.AdoNetCore.SqlServer.Services.Command;
using QuareVel.AdoNetCore.SqlServer.Services.Connection;
using QuareVel.AdoNetCore.SqlServer.Services.DataReader;
using QuareVel.AdoNetCore.SqlServer.Services.DataSet;
using QuareVel.AdoNetCore.SqlServer.Services.DataStore;
using QuareVel.AdoNetCore.SqlServer.Services.Entity;
using QuareVel.AdoNetCore.SqlServer.Services.Templates;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.IoC.Contracts.Model;
using QuareVel.IoC.Contracts.Services;
using QuareVel.AdoNetCore.Contracts.Services.DatabaseUpdate;
using QuareVel.AdoNetCore.SqlServer.Services.DatabaseUpdate;

namespace QuareVel.AdoNetCore.SqlServer;

/// <summary>
/// Static class with no fields, so it keeps no state between calls; calling RegisterServices again
/// repeats the same sequence of registration calls against whatever service is passed in.
/// </summary>
public static class SqlServerDbServiceRegistrations
{
    /// <summary>
    /// msSqlServerSignature keys the provider-wide registrations, and the other three Guids key the
    /// patient-and-test, configuration and audit trail stores. For example, with server signature S
    /// and store signatures P, C and A, IExecuteDbCommandService is keyed by (S, P), (S, C) and (S,
    /// A), while SqlServerDbCommandExecutionService is keyed by P, C and A. The Guids are not
    /// checked. If two store signatures are equal, their tuple keys are the same, and the
    /// registration service decides what the duplicate call does.
    /// </summary>
    public static void RegisterServices(ITypeRegistrationService? typeRegistrationService, Guid msSqlServerSignature, Guid patientAndTestDataStoreSignature, Guid configurationDataStoreSignature, Guid auditTrailDataStoreSignature)
    {
        // This check comes before any registration call, so a null argument throws while the
        // method has registered nothing.
        if (typeRegistrationService is null)
        {
            // nameof keeps the reported parameter name in step with the signature if the parameter
            // is ever renamed.
            throw new ArgumentNullException(nameof(typeRegistrationService));
        }

        //  ************   ICreateDataAdapterService  ************

        typeRegistrationService.TryRegisterTypeAsLifetimeScope<ICreateDataAdapterService, SqlServerDataAdapterCreationService>(msSqlServerSignature);

        //  The concrete implementation is registered once. It is not tied to a Signature and requires no parameters.
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<SqlServerDataAdapterCreationService, SqlServerDataAdapterCreationService>();

        //  ************   IExecuteDbCommandService  ************

        //  These registrations are tied to their respective data store signature.
        typeRegistrationService.TryRegisterTypeWithParametersAsLifetimeScope<IExecuteDbCommandService, SqlServerDbCommandExecutionService>(new[] { TypeRegistrationParameter.Create<Guid>("dataStoreId", patientAndTestDataStoreSignature) },
                                                                                                                                           (msSqlServerSignature, patientAndTestDataStoreSignature));
        // Same shape as the patient-and-test registration just above, with dataStoreId set to the
        // configuration store. A consumer asking for the interface under (server, configuration)
        // therefore gets an executor built for that store, not for either of the others.
        typeRegistrationService.TryRegisterTypeWithParametersAsLifetimeScope<IExecuteDbCommandService, SqlServerDbCommandExecutionService>(new[] { TypeRegistrationParameter.Create<Guid>("dataStoreId", configurationDataStoreSignature) },
                                                                                                                                           (msSqlServerSignature, configurationDataStoreSignature));
        // Third and last store for the command executor. The value passed to dataStoreId and the
        // second element of the tuple key must name the same store; if they differ, a lookup by
        // one store gives an instance that works on another.
        typeRegistrationService.TryRegisterTypeWithParametersAsLifetimeScope<IExecuteDbCommandService, SqlServerDbCommandExecutionService>(new[]
        {
             TypeRegistrationParameter.Create<Guid>("dataStoreId",
                                                    auditTrailDataStoreSignature)
        },
                                                                                                                                           (msSqlServerSignature, auditTrailDataStoreSignature));

        //  The concrete implementation is registered per data store signature.
        typeRegistrationService.TryRegisterTypeWithParametersAsLifetimeScope<SqlServerDbCommandExecutionService, SqlServerDbCommandExecutionService>(new[]
        {
             TypeRegistrationParameter.Create<Guid>("dataStoreId",
                                                    patientAndTestDataStoreSignature)
        },
                                                                                                                                           patientAndTestDataStoreSignature);
        // The concrete registrations carry the same dataStoreId values as the matching interface
        // registrations but are keyed by the store signature alone, with no server signature.
        // Asking for SqlServerDbCommandExecutionService under P therefore gives the same kind of
        // instance as asking for IExecuteDbCommandService under (S, P).
        typeRegistrationService.TryRegisterTypeWithParametersAsLifetimeScope<SqlServerDbCommandExecutionService, SqlServerDbCommandExecutionService>(new[]
        {
             TypeRegistrationParameter.Create<Guid>("dataStoreId",
                                                    configurationDataStoreSignature)
        },
                                                                                                                                           configurationDataStoreSignature);
        // Audit trail entry for the concrete executor; together with the two calls above, each of
        // the three stores gets one concrete registration, just as each got one interface
        // registration.
        typeRegistrationService.TryRegisterTypeWithParametersAsLifetimeScope<SqlServerDbCommandExecutionService, SqlServerDbCommandExecutionService>(new[] { TypeRegistrationParameter.Create<Guid>("dataStoreId", auditTrailDataStoreSignature) },
                                                                                                                                           auditTrailDataStoreSignature);

        //  ************   ICreateDbCommandService  ************

        typeRegistrationService.TryRegisterTypeAsLifetimeScope<ICreateDbCommandService, SqlServerDbCommandCreationService>(msSqlServerSignature);

        //  The concrete implementation is registered once. It is not tied to a Signature and requires no parameters.
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<SqlServerDbCommandCreationService, SqlServerDbCommandCreationService>();

        //  ************   ICreateDbCommandParameterService  ************

        typeRegistrationService.TryRegisterTypeAsLifetimeScope<ICreateDbCommandParameterService, SqlServerDbCommandParameterCreationService>(msSqlServerSignature);

        //  The concrete implementation is registered once. It is not tied to a Signature and requires no parameters.
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<SqlServerDbCommandParameterCreationService, SqlServerDbCommandParameterCreationService>();

        //  ************   IAddDefaultCommandParametersService  ************

        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IAddDefaultCommandParametersService, SqlServerDefaultCommandParametersAddService>(msSqlServerSignature);

        //  The concrete implementation is registered once. It is not tied to a Signature and requires no parameters.
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<SqlServerDefaultCommandParametersAddService, SqlServerDefaultCommandParametersAddService>();

        //  ************   IProvideDbConnectionService  ************

        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideDbConnectionService, SqlServerDbConnectionProviderService>(msSqlServerSignature);

        //  The concrete implementation is registered once. It is not tied to a Signature and requires no parameters.
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<SqlServerDbConnectionProviderService, SqlServerDbConnectionProviderService>();

        //  ************   IDbConnectionInformationService  ************

        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDbConnectionInformationService, SqlServerDbConnectionInformationService>(msSqlServerSignature);

        //  ************   ICreateDataReaderService  ************

        typeRegistrationService.TryRegisterTypeWithParametersAsLifetimeScope<ICreateDataReaderService, SqlServerDataReaderCreationService>(new[] { TypeRegistrationParameter.Create<Guid>("dataStoreId", patientAndTestDataStoreSignature) },
                                                                                                                                            (msSqlServerSignature, patientAndTestDataStoreSignature));
        // Data reader creation uses the per-store scheme, like command execution, not the single
        // server-keyed registration used for the other creation services, so each reader factory
        // is built with the dataStoreId of the store it is keyed under.
        typeRegistrationService.TryRegisterTypeWithParametersAsLifetimeScope<ICreateDataReaderService, SqlServerDataReaderCreationService>(new[] { TypeRegistrationParameter.Create<Guid>("dataStoreId", configurationDataStoreSignature) },
                                                                                                                                            (msSqlServerSignature, configurationDataStoreSignature));
        // Audit trail interface registration for the data reader factory, keyed by (server, audit
        // trail) and given the audit trail signature as its dataStoreId.
        typeRegistrationService.TryRegisterTypeWithParametersAsLifetimeScope<ICreateDataReaderService, SqlServerDataReaderCreationService>(new[] { TypeRegistrationParameter.Create<Guid>("dataStoreId", auditTrailDataStoreSignature) },
                                                                                                                                            (msSqlServerSignature, auditTrailDataStoreSignature));

        // Concrete data reader factories, keyed by the store signature alone, so code that asks
        // for SqlServerDataReaderCreationService directly still has to name a store.
        typeRegistrationService.TryRegisterTypeWithParametersAsLifetimeScope<SqlServerDataReaderCreationService, SqlServerDataReaderCreationService>(new[]
        {
             TypeRegistrationParameter.Create<Guid>("dataStoreId",
                                                    patientAndTestDataStoreSignature)
        },
                                                                                                                                            patientAndTestDataStoreSignature);
        // Configuration store entry; the parameter value and the key are the same Guid, as in
        // every per-store call in this method.
        typeRegistrationService.TryRegisterTypeWithParametersAsLifetimeScope<SqlServerDataReaderCreationService, SqlServerDataReaderCreationService>(new[]
        {
             TypeRegistrationParameter.Create<Guid>("dataStoreId",
                                                    configurationDataStoreSignature)
        },
                                                                                                                                            configurationDataStoreSignature);
        // Audit trail entry, which completes the set of three concrete reader factory
        // registrations.
        typeRegistrationService.TryRegisterTypeWithParametersAsLifetimeScope<SqlServerDataReaderCreationService, SqlServerDataReaderCreationService>(new[]
        {
             TypeRegistrationParameter.Create<Guid>("dataStoreId",
                                                    auditTrailDataStoreSignature)
        },
                                                                                                                                            auditTrailDataStoreSignature);

        //  ************   ICreateDataSetService  ************

        typeRegistrationService.TryRegisterTypeAsLifetimeScope<ICreateDataSetService, SqlServerDataSetCreationService>(msSqlServerSignature);
        // Registered once with no key and no parameters, like the other concrete classes that need
        // no store. IDbConnectionInformationService above has no matching concrete registration in
        // this method.
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<SqlServerDataSetCreationService, SqlServerDataSetCreationService>();

        //  ************   IProvideDataStoreService  ************

        typeRegistrationService.TryRegisterTypeWithParametersAsLifetimeScope<IProvideDataStoreService, SqlServerDataStoreProviderService>(new[]
        {
             TypeRegistrationParameter.Create<Guid>("dataStoreId",
                                                    patientAndTestDataStoreSignature)
        },
                                                                                                                                             (msSqlServerSignature, patientAndTestDataStoreSignature));
        // This method registers data store providers only under the interface, with the (server,
        // store) key, and adds no concrete entry for SqlServerDataStoreProviderService. A lookup
        // for that class by store signature alone therefore finds nothing registered here.
        typeRegistrationService.TryRegisterTypeWithParametersAsLifetimeScope<IProvideDataStoreService, SqlServerDataStoreProviderService>(new[]
        {
             TypeRegistrationParameter.Create<Guid>("dataStoreId",
                                                    configurationDataStoreSignature)
        },
                                                                                                                                             (msSqlServerSignature, configurationDataStoreSignature));
        // Audit trail data store provider, the last of the three interface registrations for
        // IProvideDataStoreService.
        typeRegistrationService.TryRegisterTypeWithParametersAsLifetimeScope<IProvideDataStoreService, SqlServerDataStoreProviderService>(new[]
        {
             TypeRegistrationParameter.Create<Guid>("dataStoreId",
                                                    auditTrailDataStoreSignature)
        },
                                                                                                                                             (msSqlServerSignature, auditTrailDataStoreSignature));

        //  ************   IProvideEntitiesService<T>  ************

        //  SqlServerEntitiesProviderService
        typeRegistrationService.TryRegisterGenericTypeWithParametersAsLifetimeScope(typeof(IProvideEntitiesService<>), typeof(SqlServerEntitiesProviderService<>), new[]
        {
             TypeRegistrationParameter.Create<Guid>("dataStoreId",
                                                    patientAndTestDataStoreSignature)
        },
                                                                                                                  (msSqlServerSignature, patientAndTestDataStoreSignature));
        // These mappings are between open generic types, so one registration per store covers
        // every type argument, and the argument is supplied when a closed type is requested. A
        // request for IProvideEntitiesService<X> under (S, C) is meant to produce
        // SqlServerEntitiesProviderService<X> with dataStoreId C.
        typeRegistrationService.TryRegisterGenericTypeWithParametersAsLifetimeScope(typeof(IProvideEntitiesService<>), typeof(SqlServerEntitiesProviderService<>), new[] { TypeRegistrationParameter.Create<Guid>("dataStoreId", configurationDataStoreSignature) },
                                                                                                                  (msSqlServerSignature, configurationDataStoreSignature));
        // Audit trail entry for the generic entity provider, keyed by (server, audit trail).
        typeRegistrationService.TryRegisterGenericTypeWithParametersAsLifetimeScope(typeof(IProvideEntitiesService<>), typeof(SqlServerEntitiesProviderService<>), new[] { TypeRegistrationParameter.Create<Guid>("dataStoreId", auditTrailDataStoreSignature) },
                                                                                                                  (msSqlServerSignature, auditTrailDataStoreSignature));

        // The generic concrete class is registered to itself per store, keyed by the store
        // signature alone, following the same pattern as the non-generic command executor and
        // reader factory.
        typeRegistrationService.TryRegisterGenericTypeWithParametersAsLifetimeScope(typeof(SqlServerEntitiesProviderService<>), typeof(SqlServerEntitiesProviderService<>), new[] { TypeRegistrationParameter.Create<Guid>("dataStoreId", patientAndTestDataStoreSignature) },
                                                                                                                  patientAndTestDataStoreSignature);
        // Configuration store entry for the concrete generic entity provider.
        typeRegistrationService.TryRegisterGenericTypeWithParametersAsLifetimeScope(typeof(SqlServerEntitiesProviderService<>), typeof(SqlServerEntitiesProviderService<>), new[] { TypeRegistrationParameter.Create<Guid>("dataStoreId", configurationDataStoreSignature) },
                                                                                                                  configurationDataStoreSignature);
        // Audit trail entry, the last of the six entity provider registrations (three by
        // interface, three by concrete type).
        typeRegistrationService.TryRegisterGenericTypeWithParametersAsLifetimeScope(typeof(SqlServerEntitiesProviderService<>), typeof(SqlServerEntitiesProviderService<>), new[] { TypeRegistrationParameter.Create<Guid>("dataStoreId", auditTrailDataStoreSignature) },
                                                                                                                  auditTrailDataStoreSignature);

        //  ************   IProvideHashSetService<T>  ************

        //  SqlServerHashSetProviderService
        typeRegistrationService.TryRegisterGenericTypeWithParametersAsLifetimeScope(typeof(IProvideHashSetService<>), typeof(SqlServerHashSetProviderService<>), new[] { TypeRegistrationParameter.Create<Guid>("dataStoreId", patientAndTestDataStoreSignature) },
                                                                                                                  (msSqlServerSignature, patientAndTestDataStoreSignature));
        // The hash set provider repeats the entity provider scheme exactly: an open generic
        // interface is mapped to an open generic class, with one registration per store and
        // dataStoreId set to that store.
        typeRegistrationService.TryRegisterGenericTypeWithParametersAsLifetimeScope(typeof(IProvideHashSetService<>), typeof(SqlServerHashSetProviderService<>), new[] { TypeRegistrationParameter.Create<Guid>("dataStoreId", configurationDataStoreSignature) },
                                                                                                                  (msSqlServerSignature, configurationDataStoreSignature));
        // Audit trail interface registration for the generic hash set provider.
        typeRegistrationService.TryRegisterGenericTypeWithParametersAsLifetimeScope(typeof(IProvideHashSetService<>), typeof(SqlServerHashSetProviderService<>), new[] { TypeRegistrationParameter.Create<Guid>("dataStoreId", auditTrailDataStoreSignature) },
                                                                                                                  (msSqlServerSignature, auditTrailDataStoreSignature));

        // Concrete open generic hash set providers, keyed by store signature only, each with the
        // matching dataStoreId.
        typeRegistrationService.TryRegisterGenericTypeWithParametersAsLifetimeScope(typeof(SqlServerHashSetProviderService<>), typeof(SqlServerHashSetProviderService<>), new[] { TypeRegistrationParameter.Create<Guid>("dataStoreId", patientAndTestDataStoreSignature) },
                                                                                                                  patientAndTestDataStoreSignature);
        // Configuration store entry for the concrete hash set provider.
        typeRegistrationService.TryRegisterGenericTypeWithParametersAsLifetimeScope(typeof(SqlServerHashSetProviderService<>), typeof(SqlServerHashSetProviderService<>), new[] { TypeRegistrationParameter.Create<Guid>("dataStoreId", configurationDataStoreSignature) },
                                                                                                                  configurationDataStoreSignature);
        // Audit trail entry for the concrete hash set provider.
        typeRegistrationService.TryRegisterGenericTypeWithParametersAsLifetimeScope(typeof(SqlServerHashSetProviderService<>), typeof(SqlServerHashSetProviderService<>), new[] { TypeRegistrationParameter.Create<Guid>("dataStoreId", auditTrailDataStoreSignature) },
                                                                                                                  auditTrailDataStoreSignature);

        //  ************   IProvideSimpleEntitiesService<T>  ************

        //  SqlServerSimpleEntitiesProviderService
        typeRegistrationService.TryRegisterGenericTypeWithParametersAsLifetimeScope(typeof(IProvideSimpleEntitiesService<>), typeof(SqlServerSimpleEntitiesProviderService<>), new[] { TypeRegistrationParameter.Create<Guid>("dataStoreId", patientAndTestDataStoreSignature) },
                                                                                                                  (msSqlServerSignature, patientAndTestDataStoreSignature));
        // The simple entities provider uses the same six-call pattern. This call covers the
        // configuration store under the (server, configuration) key.
        typeRegistrationService.TryRegisterGenericTypeWithParametersAsLifetimeScope(typeof(IProvideSimpleEntitiesService<>), typeof(SqlServerSimpleEntitiesProviderService<>), new[] { TypeRegistrationParameter.Create<Guid>("dataStoreId", configurationDataStoreSignature) },
                                                                                                                  (msSqlServerSignature, configurationDataStoreSignature));
        // Audit trail interface registration for the simple entities provider.
        typeRegistrationService.TryRegisterGenericTypeWithParametersAsLifetimeScope(typeof(IProvideSimpleEntitiesService<>), typeof(SqlServerSimpleEntitiesProviderService<>), new[] { TypeRegistrationParameter.Create<Guid>("dataStoreId", auditTrailDataStoreSignature) },
                                                                                                                  (msSqlServerSignature, auditTrailDataStoreSignature));

        // Concrete simple entities providers begin here, keyed by store signature alone, starting
        // with patient-and-test.
        typeRegistrationService.TryRegisterGenericTypeWithParametersAsLifetimeScope(typeof(SqlServerSimpleEntitiesProviderService<>), typeof(SqlServerSimpleEntitiesProviderService<>), new[] { TypeRegistrationParameter.Create<Guid>("dataStoreId", patientAndTestDataStoreSignature) },
                                                                                                                  patientAndTestDataStoreSignature);
        // Configuration store entry for the concrete simple entities provider.
        typeRegistrationService.TryRegisterGenericTypeWithParametersAsLifetimeScope(typeof(SqlServerSimpleEntitiesProviderService<>), typeof(SqlServerSimpleEntitiesProviderService<>), new[] { TypeRegistrationParameter.Create<Guid>("dataStoreId", configurationDataStoreSignature) },
                                                                                                                  configurationDataStoreSignature);
        // Last per-store registration in the method. The statement template and update script
        // generation services that follow go back to the key made of the server signature alone,
        // and the update script generator gets no concrete registration.
        typeRegistrationService.TryRegisterGenericTypeWithParametersAsLifetimeScope(typeof(SqlServerSimpleEntitiesProviderService<>), typeof(SqlServerSimpleEntitiesProviderService<>), new[] { TypeRegistrationParameter.Create<Guid>("dataStoreId", auditTrailDataStoreSignature) },
                                                                                                                  auditTrailDataStoreSignature);

        //  ************   IProvideSqlStatementTemplateService  ************

        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideSqlStatementTemplateService, SqlServerSqlStatementTemplateProviderService>(msSqlServerSignature);

        //  The concrete implementation is registered once. It is not tied to a Signature and requires no parameters.
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<SqlServerSqlStatementTemplateProviderService, SqlServerSqlStatementTemplateProviderService>();

        //  ************   IProvideDatabaseUpdateScriptGenerationService  ************

        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideDatabaseUpdateScriptGenerationService, SqlServerDatabaseUpdateScriptGenerationService>(msSqlServerSignature);
    }
}
