/*
 * Provides a test fixture holding a complete container and one VistaDB file per data store inside
 * a fresh temp folder. Create registers the services in a fixed sequence, completes the container,
 * saves each data store's connection string in internal storage, selects internal storage as the
 * storage type and, unless told otherwise, runs the database update on every data store. Tests
 * then resolve services through Resolver, run ad hoc statements through Query, and dispose the
 * fixture, which disposes the container and deletes the folder with its files.
 */
using System.Data;
using PATH.Database;
using QuareVel.ANNA.DataLayer.Tsql;
using QuareVel.AdoNetCore;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.VistaDb;
using QuareVel.AuditTrail.Business.Contracts.Services;
using QuareVel.AuditTrail.Contracts.Model;
using QuareVel.AuditTrail.Contracts.Model.Settings;
using QuareVel.AuditTrail.Contracts.Services;
using QuareVel.AuditTrail.DataAccessLayer;
using QuareVel.AuditTrail.DataAccessLayer.Contracts.Services;
using QuareVel.Calendar;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.Configuration.Services;
using QuareVel.DataAccessLayer.Contracts.DatabaseUpdate;
using QuareVel.DataAccessLayer.Tsql;
using QuareVel.DataStore;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Encryption.Rsa;
using QuareVel.Expressions;
using QuareVel.Extensions;
using QuareVel.FileSystem.Windows;
using QuareVel.IoC.AutoFac.Services;
using QuareVel.IoC.Contracts.Model;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Log4Net;
using QuareVel.Reflection;
using QuareVel.Serialization.Json;
using QuareVel.Serialization.Json.Common;
using QuareVel.Settings;

namespace QuareVel.Database.Tests;

/// <summary>
/// The container as the application's bootstrap builds it for its tool runs (init, dbUpdate,
/// dbPack: audit trail off), on one fresh VistaDB file per data store in a temp folder. The
/// connection information is kept in the internal storage, as the database login window keeps it.
/// </summary>
public sealed class DatabaseFixture : IDisposable
{
    /// <summary>
    /// The three data stores that get a file, a saved connection string and a database update, in
    /// this order; the ADO.NET data layer registration receives the same array.
    /// </summary>
    public static readonly Guid[] DataStoreIds =
        { Signatures.DataStorePatientAndTests, Signatures.DataStoreConfigurations, Signatures.DataStoreAuditTrail };

    private DatabaseFixture(string folder, ITypeResolverService resolver)
    {
        Folder = folder;
        Resolver = resolver;
    }

    public string Folder { get; }

    public ITypeResolverService Resolver { get; }

    /// <summary>
    /// One file per data store: the id's default string form plus the .vdb6 extension inside
    /// Folder; Create builds each connection string from it.
    /// </summary>
    public string GetFileName(Guid dataStoreId) => Path.Combine(Folder, $"{dataStoreId}.vdb6");

    /// <param name="initialize">Runs the database update on the new files, as init does.</param>
    public static DatabaseFixture Create(bool initialize = true)
    {
        // A Guid in "N" form (32 hex digits, no hyphens) gives every fixture its own folder, so
        // fixtures of different tests never share database files.
        var folder = Path.Combine(Path.GetTempPath(), "QuareVel.Database.Tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);

        var typeManagementService = new AutofacTypeManagementService(Signatures.FactoryDefaultSettings);
        // The type management service registers itself as the singleton ITypeRegistrationService,
        // so services resolved from this container that depend on that interface get this same
        // instance.
        typeManagementService.TryRegisterExistingSingletonInstance<ITypeRegistrationService>(typeManagementService);
        DependencyRegistrationLog4NetLogger.RegisterServices(typeManagementService, Signatures.FactoryDefaultSettings,
            Path.Combine(Path.GetTempPath(), "QuareVel.Database.Tests.log"));
        DependencyRegistrationCalendar.RegisterServices(typeManagementService);
        DependencyRegistrationRsaEncryption.RegisterServices(typeManagementService);
        DependencyRegistrationExpressions.RegisterServices(typeManagementService);
        DependencyRegistrationExtensions.RegisterServices(typeManagementService);
        DependencyRegistrationWindowsFileSystemServices.RegisterServices(typeManagementService);
        DependencyRegistrationReflection.RegisterServices(typeManagementService);
        DependencyRegistrationJsonSerializationCommon.RegisterServices(typeManagementService);
        DependencyRegistrationJsonSerializationServices.RegisterServices(typeManagementService);
        DependencyRegistrationSettingsServices.RegisterServices(typeManagementService);
        DependencyRegistrationAuditTrailDataAccessLayer.RegisterServices(typeManagementService);
        DependencyRegistrationsDataStoreServices.RegisterServices(typeManagementService);
        DependencyRegistrationPathDatabase.RegisterServices(typeManagementService);
        // The ADO.NET data layer is registered for the three data stores; VistaDB and the T-SQL
        // data access services are then registered for the same stores, the T-SQL services also
        // under the data exchange signatures.
        DataLayerAdoNetRegistrationFactory.RegisterServices(typeManagementService, DataStoreIds);
        VistaDbServiceRegistrations.RegisterServices(typeManagementService, Signatures.VistaDb,
            Signatures.DataStorePatientAndTests, Signatures.DataStoreConfigurations, Signatures.DataStoreAuditTrail);
        DependencyRegistrationDataAccessServiceTsql.RegisterServices(typeManagementService,
            Signatures.DataStorePatientAndTests, Signatures.DataStoreConfigurations, Signatures.DataStoreAuditTrail,
            Signatures.DataExchangeAnnaXimple, Signatures.DataExchangeHiTrackCsv, Signatures.DataExchangeOz7,
            Signatures.DataExchangeZalrorioAudble, Signatures.DataExchangeExcel, Signatures.DataExchangeBavariaSolronor);
        DependencyRegistrationAnnaTsql.RegisterServices(typeManagementService);
        // Audit trail configuration is loaded from fixed values with EnableAuditTrail false,
        // handed over as the constructor parameter named configuration.
        typeManagementService.TryRegisterTypeWithParametersAsLifetimeScope<ILoadConfigurationService<AuditTrailConfigurationSettings>,
            LoadFixedValuesConfigurationService<AuditTrailConfigurationSettings>>(
            new[] { TypeRegistrationParameter.Create("configuration", new AuditTrailConfigurationSettings { EnableAuditTrail = false }) });
        // One instance is registered under all four audit trail interfaces; every member throws
        // NotSupportedException, so a test that reaches any of them fails with that exception.
        var auditTrail = new AuditTrailServicesOff();
        typeManagementService.TryRegisterExistingSingletonInstance<IAuditTrailGlobalInformationStorageService>(auditTrail);
        typeManagementService.TryRegisterExistingSingletonInstance<ISaveDtoAuditTrailInformationService>(auditTrail);
        typeManagementService.TryRegisterExistingSingletonInstance<ILoadAuditTrailDataEntryListService>(auditTrail);
        typeManagementService.TryRegisterExistingSingletonInstance<IProvideAuditTrailDbCommandExecutionParametersFactoryService>(auditTrail);

        // Completing registration yields the resolver the fixture keeps; the steps after this only
        // resolve services.
        var fixture = new DatabaseFixture(folder, typeManagementService.RegistrationComplete());
        // The connection information service registered under the internal storage signature is
        // the one that saves the entries below.
        var connectionInformationService = fixture.Resolver.Resolve<IProvideDataStoreConnectionInformationService>(
            Signatures.DataStoreConnectionInformationStorageTypeInternalStorage);
        foreach (var dataStoreId in DataStoreIds)
        {
            // Each data store gets VistaDB as provider and a connection string naming its own
            // file, for example "Data Source=" followed by the path GetFileName returns for that
            // id.
            connectionInformationService.Save(new DataStoreConnectionInformation
            {
                DataStoreId = dataStoreId,
                ProviderId = Signatures.VistaDb,
                ConnectionString = $"Data Source={fixture.GetFileName(dataStoreId)}"
            });
        }

        // Selecting internal storage as the connection information storage type follows the saves,
        // so the entries it points to already exist when a data store next asks for them.
        fixture.Resolver.Resolve<IProvideConnectionInformationStorageTypeService>()
            .Set(Signatures.DataStoreConnectionInformationStorageTypeInternalStorage);
        // If the update throws, the fixture is disposed before rethrowing, because no caller
        // receives it: the container is disposed and the temp folder deleted.
        try
        {
            // With initialize false the files are left as they are, for tests that call
            // RunDatabaseUpdate themselves.
            if (initialize)
            {
                fixture.RunDatabaseUpdate();
            }
        }
        catch
        {
            fixture.Dispose();
            throw;
        }

        return fixture;
    }

    /// <summary>
    /// The database update job: each data store's update script in its own transaction.
    /// </summary>
    public void RunDatabaseUpdate()
    {
        // Both services are resolved once and reused for every data store in the loop.
        var dataStoreFactoryService = Resolver.Resolve<IProvideDataStoreFactoryService>();
        var runDatabaseUpdateService = Resolver.Resolve<IProvideRunDatabaseUpdateDataAccessService>();
        foreach (var dataStoreId in DataStoreIds)
        {
            var dataStoreService = dataStoreFactoryService.Get<IProvideDataStoreService>(dataStoreId);
            // Each data store's update runs in its own transaction, committed on success and
            // rolled back on failure; the rethrow stops the loop, so data stores earlier in
            // DataStoreIds stay committed while later ones are not updated.
            dataStoreService.StartTransaction(null);
            try
            {
                runDatabaseUpdateService.RunDatabaseUpdate(dataStoreId);
                dataStoreService.Commit();
            }
            catch
            {
                dataStoreService.Rollback();
                throw;
            }
        }
    }

    /// <summary>
    /// Runs one statement through the data store and returns the first column of its rows.
    /// </summary>
    public List<object> Query(Guid dataStoreId, string sql, params (string Name, object Value)[] parameters)
    {
        // The data store is started for this one statement and committed in the finally block,
        // whether reading succeeds or throws.
        var dataStoreService = Resolver.Resolve<IProvideDataStoreFactoryService>().Get<IProvideDatabaseDataStoreService>(dataStoreId);
        dataStoreService.Start();
        try
        {
            var command = dataStoreService.GetDbCommandCreationService().Create(sql);
            // Each name/value pair becomes a parameter created by the data store's parameter
            // service; names are passed exactly as given, so they have to match the placeholders
            // written in sql.
            foreach (var (name, value) in parameters)
            {
                command.Parameters.Add(dataStoreService.GetDbCommandParameterService().Create(name, value));
            }

            // Binds the command to the data store's transaction or connection; it comes after the
            // parameters are added and before the reader is opened.
            dataStoreService.AssignTransactionOrConnection(command);
            using var reader = dataStoreService.GetDbCommandExecutionService().ExecuteReader(command, CommandBehavior.Default);
            var values = new List<object>();
            while (reader.Read())
            {
                // Only column 0 of each row is kept; a statement returning no rows gives an empty
                // list, and database nulls come back as DBNull.Value, as ADO.NET readers return
                // them.
                values.Add(reader.GetValue(0));
            }

            return values;
        }
        finally
        {
            dataStoreService.Commit();
        }
    }

    public void Dispose()
    {
        // The resolver is disposed first, ending the container's services before Delete removes
        // the folder and every file in it recursively.
        Resolver.Dispose();
        Directory.Delete(Folder, true);
    }

    /// <summary>
    /// The audit trail services of the business layer; with the audit trail off the data
    /// store never calls them.
    /// </summary>
    private sealed class AuditTrailServicesOff : IAuditTrailGlobalInformationStorageService, ISaveDtoAuditTrailInformationService,
        ILoadAuditTrailDataEntryListService, IProvideAuditTrailDbCommandExecutionParametersFactoryService
    {
        /// <summary>
        /// TryStore and TryGet throw instead of returning false, so even a probe of the global
        /// audit trail information surfaces as an exception.
        /// </summary>
        public bool TryStore<T>(string settingName, T value) => throw new NotSupportedException();
        public bool TryGet<T>(string settingName, out T value) => throw new NotSupportedException();
        public (bool success, Guid? messageIdentifier) Save(DtoAuditTrailInformation dtoAuditTrailInformation) => throw new NotSupportedException();
        public Task<(bool success, Guid? messageIdentifier)> SaveAsync(DtoAuditTrailInformation dtoAuditTrailInformation, CancellationToken cancellationToken) => throw new NotSupportedException();
        public IEnumerable<AuditTrailDataEntry> LoadByAuditTrailSessionIds(IEnumerable<Guid> auditTrailSessionIds) => throw new NotSupportedException();
        public Task<IEnumerable<AuditTrailDataEntry>> LoadByAuditTrailSessionIdsAsync(IEnumerable<Guid> auditTrailSessionIds, CancellationToken cancellationToken) => throw new NotSupportedException();
        public IProvideAuditTrailDbCommandExecutionParametersService Create() => throw new NotSupportedException();
    }
}
