/*
 * Loads patient contact associations for a set of patient IDs and contact relation types. It
 * stages every ID and type pair in a T-SQL session temporary table and inner-joins that table to
 * the PatientContactAssociation table. The sync and async load methods follow the same order:
 * validate the input, create the temporary table, insert the pairs in chunks of 50 patient IDs,
 * run the join and materialize the rows, then drop the table. Each step's duration is logged at
 * debug level. Every command uses the store's connection and transaction, which keeps the # table
 * visible from one step to the next, and errors are logged and rethrown.
 */
namespace QuareVel.DataAccessLayer.Tsql.PatientManagement.Services.PatientContactAssociations;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using PATH.Database.Contracts.Model.Schema.Column;

using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.Entities;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.PatientContactAssociations;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement.Model;

using IDbCommand = System.Data.IDbCommand;
using IDbDataParameter = System.Data.IDbDataParameter;
using ParameterDirection = System.Data.ParameterDirection;

internal class LoadPatientContactAddressAssociationDataAccessService : ILoadPatientContactAssociationDataAccessService
{
    /// <summary>
    ///     Temporary Identifier table and columns.
    /// </summary>
    private static class TemporaryIdTable
    {
        /// <summary>
        /// These values are never assigned. nameof on these two properties supplies the column
        /// names for the create, insert and join SQL, so renaming a property renames the column in
        /// all of them.
        /// </summary>
        public static Guid? Id { get; set; }

        public static Int32 ContactRelationType { get; set; }
    }

    private readonly ILogger _logger;

    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

    /// <summary>
    /// The name is fixed once per service instance, so both load methods on one instance use the
    /// same table. The leading # makes it a session-local temporary table in T-SQL. The GUID's
    /// dashes become underscores because a dash is not allowed in an unbracketed identifier.
    /// </summary>
    private readonly String _temporaryTableName = $"#TMPPCAIDS_{Guid.NewGuid().ToString().Replace("-", "_")}";

    public LoadPatientContactAddressAssociationDataAccessService (
        ILogFactoryService logFactoryService,
        IProvideDataStoreFactoryService dataStoreFactoryService)
    {
        if ( logFactoryService == null )
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        this._dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));

        this._logger = logFactoryService.Create(Constants.LoggerName);
    }

    public IEnumerable<PatientContactAssociation> LoadByPatientIds (IEnumerable<Guid> patientIds, IEnumerable<ContactRelationType> contactRelationTypes)
    {
        // Both sequences are materialized once so the caller's enumerables are not enumerated
        // again. The enum values are cast to Int32 so they can be bound as smallint parameters.
        var idList = patientIds.ToArray();
        var contactRelationTypeList = contactRelationTypes.Select(v => (Int32)v).ToList();

        // Empty input on either side is rejected with ArgumentOutOfRangeException before any
        // database work.
        if ( !idList.Any() )
        {
            throw new ArgumentOutOfRangeException(nameof (patientIds));
        }

        if ( !contactRelationTypeList.Any() )
        {
            throw new ArgumentOutOfRangeException(nameof (contactRelationTypes));
        }

        var databaseStoreService = this._dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

        IEnumerable<PatientContactAssociation> patientContactAssociations;

        try
        {
            var stopwatch = new Stopwatch();
            stopwatch.Start();

            stopwatch.Start();
            // The table must exist before the chunk inserts below, and it is created on the
            // store's own connection and transaction.
            databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(this.GetCreateTemporaryIdTableCommand(databaseStoreService));
            stopwatch.Stop();
            this._logger.Debug($"Create table \"{this._temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");

            stopwatch.Reset();

            stopwatch.Start();
            var chunkSize = 50;
            var isDataAvailable = true;
            var processedIds = 0;

            // For example, 120 IDs with chunkSize 50 give chunks of 50, 50 and 20. The fourth
            // pass, Skip(120), returns nothing and ends the loop. Each chunk becomes one INSERT
            // command.
            while ( isDataAvailable )
            {
                var chunkIds = idList.Skip(processedIds).Take(chunkSize).ToList();

                if ( !chunkIds.Any() )
                {
                    isDataAvailable = false;
                    continue;
                }

                var insertCommand = this.GetInsertIdsIntoTemporaryIdTableCommand(databaseStoreService, chunkIds, contactRelationTypeList);
                // The scalar result is not used. The table's primary key is (Id,
                // ContactRelationType), so a patient ID or relation type that appears twice in the
                // input creates a duplicate key. The insert then throws and the whole load fails.
                databaseStoreService.GetDbCommandExecutionService().ExecuteScalar(insertCommand);

                processedIds += chunkIds.Count;
            }

            stopwatch.Stop();
            this._logger.Debug($"Insert of {idList.Length} IDs into table \"{this._temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");

            stopwatch.Reset();

            stopwatch.Start();
            var command                              = this.GetPatientContactAssociationsLoadCommand(databaseStoreService);
            var entitiesProviderService              = databaseStoreService.GetEntitiesProviderService<PatientContactAssociation>();
            // ToList reads every row before the drop below, so the returned list does not depend
            // on the temporary table still existing.
            patientContactAssociations = entitiesProviderService.Get(command).ToList();
            stopwatch.Stop();

            var totalRecords = patientContactAssociations.Count();
            this._logger.Debug($"Loading {totalRecords} patient contact association records took {stopwatch.ElapsedMilliseconds:N0} ms");

            stopwatch.Restart();
            var dropTableCommand = this.GetDropTemporaryIdTableCommand(databaseStoreService);
            // Dropping the table frees its name on the session, so a later CREATE TABLE with the
            // same instance-level name can succeed.
            databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(dropTableCommand);
            stopwatch.Stop();
            this._logger.Debug($"Dropping temporary table \"{this._temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
        }
        catch (Exception ex)
        {
            this._logger.Error(ex, $"Failure while loading patient contact associations.");
            throw;
        }

        // No ORDER BY is issued, so the row order is whatever the join produces.
        return patientContactAssociations;
    }

    /// <summary>
    /// Runs the same steps as LoadByPatientIds with awaited calls. The token goes to each database
    /// call but not to input validation or command building.
    /// </summary>
    public async Task<IEnumerable<PatientContactAssociation>> LoadByPatientIdsAsync (IEnumerable<Guid> patientIds, IEnumerable<ContactRelationType> contactRelationTypes, CancellationToken cancellationToken)
    {
        var idList = patientIds.ToArray();
        var contactRelationTypeList = contactRelationTypes.Select(v => (Int32)v).ToList();

        if ( !idList.Any() )
        {
            throw new ArgumentOutOfRangeException(nameof (patientIds));
        }

        if ( !contactRelationTypeList.Any() )
        {
            throw new ArgumentOutOfRangeException(nameof (contactRelationTypes));
        }

        var databaseStoreService = this._dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

        IEnumerable<PatientContactAssociation> patientContactAssociations;

        try
        {
            var stopwatch = new Stopwatch();
            stopwatch.Start();

            stopwatch.Start();
            await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(this.GetCreateTemporaryIdTableCommand(databaseStoreService), cancellationToken);
            stopwatch.Stop();
            this._logger.Debug($"Create table \"{this._temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");

            stopwatch.Reset();

            stopwatch.Start();
            var chunkSize = 50;
            var isDataAvailable = true;
            var processedIds = 0;

            while ( isDataAvailable )
            {
                var chunkIds = idList.Skip(processedIds).Take(chunkSize).ToList();

                if ( !chunkIds.Any() )
                {
                    isDataAvailable = false;
                    continue;
                }

                var insertCommand = this.GetInsertIdsIntoTemporaryIdTableCommand(databaseStoreService, chunkIds, contactRelationTypeList);
                await databaseStoreService.GetDbCommandExecutionService().ExecuteScalarAsync(insertCommand, cancellationToken);

                processedIds += chunkIds.Count;
            }

            stopwatch.Stop();
            this._logger.Debug($"Insert of {idList.Length} IDs into table \"{this._temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");

            stopwatch.Reset();

            stopwatch.Start();
            var command = this.GetPatientContactAssociationsLoadCommand(databaseStoreService);
            var entitiesProviderService = databaseStoreService.GetEntitiesProviderService<PatientContactAssociation>();
            // GetAsync is awaited first, and ToList then copies its result so the rows are held
            // before the table is dropped.
            patientContactAssociations = (await entitiesProviderService.GetAsync(command, cancellationToken)).ToList();
            stopwatch.Stop();

            var totalRecords = patientContactAssociations.Count();
            this._logger.Debug($"Loading {totalRecords} patient contact association records took {stopwatch.ElapsedMilliseconds:N0} ms");

            stopwatch.Restart();
            var dropTableCommand = this.GetDropTemporaryIdTableCommand(databaseStoreService);
            await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(dropTableCommand, cancellationToken);
            stopwatch.Stop();
            this._logger.Debug($"Dropping temporary table \"{this._temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
        }
        catch (Exception ex)
        {
            this._logger.Error(ex, $"Failure while loading patient contact associations.");
            throw;
        }

        return patientContactAssociations;
    }

    private IDbCommand GetPatientContactAssociationsLoadCommand (IProvideDatabaseDataStoreService databaseStoreService)
    {
        // The built query reads roughly: SELECT the PATCO columns FROM the # table AS TMPIDS INNER
        // JOIN [PatientContactAssociation] AS PATCO ON PATCO.PatientId = TMPIDS.Id AND
        // PATCO.RelationToPatient = TMPIDS.ContactRelationType. Only rows that match both a
        // requested patient and a requested relation type come back.
        var patientContactAssociationsAlias = "PATCO";
        var patientContactAssociationsColumns = databaseStoreService.GetDataManipulationService<PatientContactAssociation>().UseAllColumns().GetColumnNames(patientContactAssociationsAlias);

        var commandBuilder = new System.Text.StringBuilder();
        commandBuilder.Append($"SELECT ");
        commandBuilder.Append($" {patientContactAssociationsColumns}");
        commandBuilder.Append($" FROM {this._temporaryTableName} as {"TMPIDS"}");
        commandBuilder.Append($" INNER JOIN [{nameof(PatientContactAssociation)}] as {patientContactAssociationsAlias}");
        commandBuilder.Append($" ON  {patientContactAssociationsAlias}.{nameof(PatientContactAssociation.PatientId)} = {"TMPIDS"}.{nameof(TemporaryIdTable.Id)}");
        commandBuilder.Append($" AND {patientContactAssociationsAlias}.{nameof(PatientContactAssociation.RelationToPatient)} = {"TMPIDS"}.{nameof(TemporaryIdTable.ContactRelationType)}");

        var sqlCommand = commandBuilder.ToString();

        var command = databaseStoreService.GetDbCommandCreationService()
            .Create(sqlCommand);

        // The command must use the same connection and transaction that created the temporary
        // table, because a # table is visible only within its own session.
        command.Connection  = databaseStoreService.GetDbConnection();
        command.Transaction = databaseStoreService.GetDbTransaction();

        return command;
    }

    private IDbCommand GetCreateTemporaryIdTableCommand (IProvideDatabaseDataStoreService dataStoreService)
    {
        var commandBuilder = new System.Text.StringBuilder();
        // Both columns are NOT NULL: Id is uniqueidentifier and ContactRelationType is smallint.
        // The composite primary key is added in the same batch, and its constraint name is the
        // table name with a PK_ prefix.
        commandBuilder.Append($"CREATE TABLE {this._temporaryTableName} (");
        commandBuilder.Append($"  [{nameof(TemporaryIdTable.Id)}] uniqueIdentifier NOT NULL");
        commandBuilder.Append($", [{nameof(TemporaryIdTable.ContactRelationType)}] smallint NOT NULL);");
        commandBuilder.Append($" ALTER TABLE {this._temporaryTableName} ADD CONSTRAINT [PK_{this._temporaryTableName}] PRIMARY KEY ({nameof(TemporaryIdTable.Id)}, {nameof(TemporaryIdTable.ContactRelationType)} ASC)");

        var sqlCommand = commandBuilder.ToString();

        var command = dataStoreService.GetDbCommandCreationService()
            .Create(sqlCommand);

        command.Connection  = dataStoreService.GetDbConnection();
        command.Transaction = dataStoreService.GetDbTransaction();

        return command;
    }

    private IDbCommand GetDropTemporaryIdTableCommand (IProvideDatabaseDataStoreService dataStoreService)
    {
        var commandBuilder = new System.Text.StringBuilder();
        commandBuilder.Append($"DROP TABLE {this._temporaryTableName};");

        var sqlCommand = commandBuilder.ToString();

        var command = dataStoreService.GetDbCommandCreationService()
            .Create(sqlCommand);

        command.Connection  = dataStoreService.GetDbConnection();
        command.Transaction = dataStoreService.GetDbTransaction();

        return command;
    }

    private IDbCommand GetInsertIdsIntoTemporaryIdTableCommand (IProvideDatabaseDataStoreService dataStoreService, IEnumerable<Guid> ids, IEnumerable<Int32> contactRelationTypes)
    {
        // An array argument is reused as it is; any other sequence is copied once so the inner
        // loop does not enumerate it again for each ID.
        var contactRelationTypeList = contactRelationTypes as Int32[] ?? contactRelationTypes.ToArray();

        var commandBuilder = new System.Text.StringBuilder();
        commandBuilder.Append($"INSERT INTO {this._temporaryTableName} ([{nameof(TemporaryIdTable.Id)}], [{nameof(TemporaryIdTable.ContactRelationType)}])");

        var parameters = new List<IDbDataParameter>();
        var count      = 0;
        // union starts as a space, so the first SELECT follows the column list directly. Every
        // later SELECT is joined with UNION ALL, which keeps duplicate rows instead of removing
        // them.
        var union      = " ";

        foreach ( var id in ids )
        {
            var idParameterName = $"@{nameof(TemporaryIdTable.Id)}{count++}";
            var idParameter = dataStoreService
                .GetDbCommandParameterService()
                .Create(idParameterName, id, false, DatabaseColumnType.UniqueIdentifier, parameterDirection: ParameterDirection.Input);
            parameters.Add(idParameter);

            foreach ( var contactRelationType in contactRelationTypeList )
            {
                var contactRelationTypeParameterName = $"@{nameof(TemporaryIdTable.ContactRelationType)}{count++}";
                Int32 contactRelationTypeValue = contactRelationType;
                var contactRelationTypeParameter = dataStoreService
                    .GetDbCommandParameterService()
                    .Create(contactRelationTypeParameterName, contactRelationTypeValue, false, DatabaseColumnType.SmallInt, parameterDirection: ParameterDirection.Input);
                parameters.Add(contactRelationTypeParameter);

                commandBuilder.Append($"{union} SELECT {idParameterName}, {contactRelationTypeParameterName}");
                union = " UNION ALL ";
            }
        }

        var sqlCommand = commandBuilder.ToString();

        var command = dataStoreService.GetDbCommandCreationService()
            .Create(sqlCommand);

        foreach ( var parameter in parameters )
        {
            command.Parameters?.Add(parameter);
        }

        // The command is bound to the store's connection and transaction so it runs in the session
        // that owns the temporary table.
        command.Connection  = dataStoreService.GetDbConnection();
        command.Transaction = dataStoreService.GetDbTransaction();

        return command;
    }
}
