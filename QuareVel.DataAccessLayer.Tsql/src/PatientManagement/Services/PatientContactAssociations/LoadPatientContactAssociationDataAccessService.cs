/*
 * Loads the patient contact associations for a set of patient IDs, limited to the given contact
 * relation types, with a synchronous and an asynchronous method that follow the same steps. Each
 * call gets a started database data store and creates a temporary table. It fills the table with
 * every pair of patient ID and relation type, 50 patient IDs per parameterized insert, then joins
 * the table against the PatientContactAssociation table and drops it. Every command is bound to
 * the data store's connection and transaction, so the table created by the first command is
 * visible to the later ones. Failures are logged and rethrown.
 */
using JetBrains.Annotations;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.Entities;
using QuareVel.DataAccessLayer.Contracts;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.PatientContactAssociations;
using PATH.Database.Contracts.Model.Schema.Column;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement.Model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Tsql.PatientManagement.Services.PatientContactAssociations
{
    internal class LoadPatientContactAssociationDataAccessService : ILoadPatientContactAssociationDataAccessService
    {
        /// <summary>
        /// Its properties are never read or assigned; the class only supplies, through nameof, the
        /// column names of the temporary table and the prefixes of the insert parameters.
        /// </summary>
        private static class TemporaryIdTable
        {
            public static Guid? Id { get; set; }
            public static int ContactRelationType { get; set; }
        }

        private readonly ILogger _logger;

        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

        /// <summary>
        /// The leading '#' makes this a SQL Server local temporary table that exists only in the
        /// creating session. Dashes are replaced because they are not allowed in an unbracketed
        /// identifier. The name is fixed once per instance and reused by each load call, which
        /// creates and drops the table with that name.
        /// </summary>
        private readonly string _temporaryTableName = $"#TMPPCAIDS_{Guid.NewGuid().ToString().Replace("-", "_")}";

        public LoadPatientContactAssociationDataAccessService([NotNull] ILogFactoryService logFactoryService, [NotNull] IProvideDataStoreFactoryService dataStoreFactoryService)
        {
            if (logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        /// <summary>
        /// Returns only associations whose patient ID is in patientIds and whose relation is in
        /// contactRelationTypes. For example, 120 IDs and 2 types give inserts of 50, 50 and 20
        /// IDs, which are 100, 100 and 40 rows. A fourth pass finds an empty chunk and ends the
        /// loop.
        /// </summary>
        public IEnumerable<PatientContactAssociation> LoadByPatientIds(IEnumerable<Guid> patientIds, IEnumerable<ContactRelationType> contactRelationTypes)
        {
            // Both inputs are materialized once so they are not enumerated again per chunk. The
            // enum values are cast to int to match the numeric relation column.
            var idList = patientIds.ToArray();
            var contactRelationTypeList = contactRelationTypes.Select(v => (int)v).ToList();

            if (!idList.Any())
            {
                throw new ArgumentOutOfRangeException(nameof(patientIds));
            }

            // An empty relation type list would build an INSERT with a column list but no SELECT
            // rows, so it is rejected here.
            if (!contactRelationTypeList.Any())
            {
                throw new ArgumentOutOfRangeException(nameof(contactRelationTypes));
            }

            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

            IEnumerable<PatientContactAssociation> patientContactAssociations;

            try
            {
                var stopwatch = new Stopwatch();
                stopwatch.Start();

                stopwatch.Start();
                // The table must exist before the chunked inserts below run on the same
                // connection.
                databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(GetCreateTemporaryIdTableCommand(databaseStoreService));
                stopwatch.Stop();

                _logger.Debug($"Create table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
                stopwatch.Reset();

                stopwatch.Start();
                // Each ID adds one parameter plus one per relation type, so with 2 types a chunk
                // of 50 IDs uses 150 parameters. This keeps each command's parameter count
                // bounded.
                var chunkSize = 50;
                var isDataAvailable = true;
                var processedIds = 0;
                while (isDataAvailable)
                {
                    // Skip past the IDs already inserted. When processedIds reaches the array
                    // length the chunk is empty, which ends the loop.
                    var chunkIds = idList.Skip(processedIds).Take(chunkSize).ToList();

                    if (!chunkIds.Any())
                    {
                        isDataAvailable = false;
                        continue;
                    }

                    var insertIdsIntoTemporaryIdTableCommand = GetInsertIdsIntoTemporaryIdTableCommand(databaseStoreService, chunkIds, contactRelationTypeList);
                    // The scalar result is ignored; the call is used only to run the insert.
                    databaseStoreService.GetDbCommandExecutionService().ExecuteScalar(insertIdsIntoTemporaryIdTableCommand);
                    processedIds += chunkIds.Count;
                }
                stopwatch.Stop();

                _logger.Debug($"Insert of {idList.Length} IDs into table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
                stopwatch.Reset();

                stopwatch.Start();
                var patientContactAssociationsLoadCommand = GetPatientContactAssociationsLoadCommand(databaseStoreService);
                var patientContactAssociationsDataAccessService = databaseStoreService.GetEntitiesProviderService<PatientContactAssociation>();
                // ToList reads all rows here, before the temporary table is dropped below.
                patientContactAssociations = patientContactAssociationsDataAccessService.Get(patientContactAssociationsLoadCommand).ToList();
                stopwatch.Stop();

                _logger.Debug($"Loading {patientContactAssociations.Count()} patient contact association records took {stopwatch.ElapsedMilliseconds:N0} ms");

                // Restart clears the elapsed time and starts timing again in one step.
                stopwatch.Restart();
                var dropTemporaryIdTableCommand = GetDropTemporaryIdTableCommand(databaseStoreService);
                databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(dropTemporaryIdTableCommand);
                stopwatch.Stop();

                _logger.Debug($"Dropping temporary table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
            }
            catch (Exception exception)
            {
                // The exception is logged and rethrown with throw; so the caller gets the original
                // stack trace.
                _logger.Error(exception, "Failure while loading patient contact associations.");
                throw;
            }

            return patientContactAssociations;
        }

        /// <summary>
        /// Same steps as LoadByPatientIds, with the cancellation token passed to every database
        /// call.
        /// </summary>
        public async Task<IEnumerable<PatientContactAssociation>> LoadByPatientIdsAsync(IEnumerable<Guid> patientIds, IEnumerable<ContactRelationType> contactRelationTypes, CancellationToken cancellationToken)
        {
            var idList = patientIds.ToArray();
            var contactRelationTypeList = contactRelationTypes.Select(v => (int)v).ToList();

            if (!idList.Any())
            {
                throw new ArgumentOutOfRangeException(nameof(patientIds));
            }

            if (!contactRelationTypeList.Any())
            {
                throw new ArgumentOutOfRangeException(nameof(contactRelationTypes));
            }

            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

            IEnumerable<PatientContactAssociation> patientContactAssociations;

            try
            {
                var stopwatch = new Stopwatch();
                stopwatch.Start();

                stopwatch.Start();
                await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(GetCreateTemporaryIdTableCommand(databaseStoreService), cancellationToken);
                stopwatch.Stop();

                _logger.Debug($"Create table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
                stopwatch.Reset();

                stopwatch.Start();
                var chunkSize = 50;
                var isDataAvailable = true;
                var processedIds = 0;
                while (isDataAvailable)
                {
                    var chunkIds = idList.Skip(processedIds).Take(chunkSize).ToList();

                    if (!chunkIds.Any())
                    {
                        isDataAvailable = false;
                        continue;
                    }

                    var insertIdsIntoTemporaryIdTableCommand = GetInsertIdsIntoTemporaryIdTableCommand(databaseStoreService, chunkIds, contactRelationTypeList);
                    await databaseStoreService.GetDbCommandExecutionService().ExecuteScalarAsync(insertIdsIntoTemporaryIdTableCommand, cancellationToken);
                    processedIds += chunkIds.Count;
                }
                stopwatch.Stop();

                _logger.Debug($"Insert of {idList.Length} IDs into table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
                stopwatch.Reset();

                stopwatch.Start();
                var patientContactAssociationsLoadCommand = GetPatientContactAssociationsLoadCommand(databaseStoreService);
                var patientContactAssociationsDataAccessService = databaseStoreService.GetEntitiesProviderService<PatientContactAssociation>();
                // The awaited result is turned into a list before the drop, so no rows are read
                // after the table is gone.
                patientContactAssociations = (await patientContactAssociationsDataAccessService.GetAsync(patientContactAssociationsLoadCommand, cancellationToken)).ToList();
                stopwatch.Stop();

                _logger.Debug($"Loading {patientContactAssociations.Count()} patient contact association records took {stopwatch.ElapsedMilliseconds:N0} ms");

                stopwatch.Restart();
                var dropTemporaryIdTableCommand = GetDropTemporaryIdTableCommand(databaseStoreService);
                await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(dropTemporaryIdTableCommand, cancellationToken);
                stopwatch.Stop();

                _logger.Debug($"Dropping temporary table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
            }
            catch (Exception exception)
            {
                _logger.Error(exception, "Failure while loading patient contact associations.");
                throw;
            }

            return patientContactAssociations;
        }

        /// <summary>
        /// Builds a SELECT of every PatientContactAssociation column, prefixed with the alias
        /// PATCO, inner joined to the temporary table on both patient ID and relation. The table
        /// holds the full cross product of IDs and types. For IDs {A, B} and types {1, 2}, the join
        /// matches the same rows as PatientId IN (A, B) AND RelationToPatient IN (1, 2).
        /// </summary>
        private IDbCommand GetPatientContactAssociationsLoadCommand(IProvideDatabaseDataStoreService databaseStoreService)
        {
            var patco = "PATCO";
            var patcoColumns = databaseStoreService.GetDataManipulationService<PatientContactAssociation>().UseAllColumns().GetColumnNames(patco);

            var queryBuilder = new StringBuilder();
            queryBuilder.Append("SELECT ");
            queryBuilder.Append($" {patcoColumns}");
            queryBuilder.Append($" FROM {_temporaryTableName} as TMPIDS");
            queryBuilder.Append($" INNER JOIN [{nameof(PatientContactAssociation)}] as {patco}");
            queryBuilder.Append($" ON  {patco}.{nameof(PatientContactAssociation.PatientId)} = TMPIDS.{nameof(TemporaryIdTable.Id)}");
            queryBuilder.Append($" AND {patco}.{nameof(PatientContactAssociation.RelationToPatient)} = TMPIDS.{nameof(TemporaryIdTable.ContactRelationType)}");
            var query = queryBuilder.ToString();

            var patientContactAssociationsLoadCommand = databaseStoreService.GetDbCommandCreationService().Create(query, CommandType.Text, null, null);
            // The command must use the connection that created the temporary table, because a
            // local temporary table is invisible to other sessions.
            patientContactAssociationsLoadCommand.Connection = databaseStoreService.GetDbConnection();
            patientContactAssociationsLoadCommand.Transaction = databaseStoreService.GetDbTransaction();

            return patientContactAssociationsLoadCommand;
        }

        /// <summary>
        /// The composite primary key on (Id, ContactRelationType) allows each pair only once. A
        /// repeated patient ID in one chunk, or a repeated relation type, would produce a repeated
        /// pair, and the key rejects that insert.
        /// </summary>
        private IDbCommand GetCreateTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService)
        {
            var tableCreateQueryBuilder = new StringBuilder();
            tableCreateQueryBuilder.Append($"CREATE TABLE {_temporaryTableName} (");
            tableCreateQueryBuilder.Append("  [Id] uniqueIdentifier NOT NULL");
            tableCreateQueryBuilder.Append($", [{nameof(TemporaryIdTable.ContactRelationType)}] smallint NOT NULL);");
            tableCreateQueryBuilder.Append($" ALTER TABLE {_temporaryTableName} ADD CONSTRAINT [PK_{_temporaryTableName}] PRIMARY KEY ({nameof(TemporaryIdTable.Id)}, {nameof(TemporaryIdTable.ContactRelationType)} ASC)");
            var query = tableCreateQueryBuilder.ToString();

            var dbCommand = dataStoreService.GetDbCommandCreationService().Create(query, CommandType.Text, null, null);
            dbCommand.Connection = dataStoreService.GetDbConnection();
            dbCommand.Transaction = dataStoreService.GetDbTransaction();
            return dbCommand;
        }

        /// <summary>
        /// Uses the same connection and transaction as the create command, so it drops the
        /// session's own table.
        /// </summary>
        private IDbCommand GetDropTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService)
        {
            var tableCreateQueryBuilder = new StringBuilder();
            tableCreateQueryBuilder.Append($"DROP TABLE {_temporaryTableName};");
            var query = tableCreateQueryBuilder.ToString();

            var dbCommand = dataStoreService.GetDbCommandCreationService().Create(query, CommandType.Text, null, null);
            dbCommand.Connection = dataStoreService.GetDbConnection();
            dbCommand.Transaction = dataStoreService.GetDbTransaction();
            return dbCommand;
        }

        private IDbCommand GetInsertIdsIntoTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService, IEnumerable<Guid> ids, IEnumerable<int> contactRelationTypes)
        {
            var contactRelationTypeList = contactRelationTypes as int[] ?? contactRelationTypes.ToArray();

            var insertIdsIntoTableCommandStringBuilder = new StringBuilder();
            insertIdsIntoTableCommandStringBuilder.Append($"INSERT INTO {_temporaryTableName} ([{nameof(TemporaryIdTable.Id)}], [{nameof(TemporaryIdTable.ContactRelationType)}])");

            var insertIdsIntoTableCommandParameters = new List<IDbDataParameter>();
            var parameterIndex = 0;
            // Starts as a space so the first SELECT has no UNION ALL before it. After the first
            // row it switches to the separator.
            var unionAll = " ";
            foreach (var id in ids)
            {
                var idParameterName = $"@{nameof(TemporaryIdTable.Id)}{parameterIndex++}";
                // Only the ID is sent as a parameter value; the SQL text contains parameter names,
                // never the values themselves.
                var idParameter = dataStoreService.GetDbCommandParameterService().Create(idParameterName, id, false, DatabaseColumnType.UniqueIdentifier, null, ParameterDirection.Input);
                insertIdsIntoTableCommandParameters.Add(idParameter);

                foreach (var contactRelationType in contactRelationTypeList)
                {
                    var contactRelationTypeParameterName = $"@{nameof(TemporaryIdTable.ContactRelationType)}{parameterIndex++}";
                    var contactRelationTypeParameter = dataStoreService.GetDbCommandParameterService().Create(contactRelationTypeParameterName, contactRelationType, false, DatabaseColumnType.Integer, null, ParameterDirection.Input);
                    insertIdsIntoTableCommandParameters.Add(contactRelationTypeParameter);

                    insertIdsIntoTableCommandStringBuilder.Append($"{unionAll} SELECT {idParameterName}, {contactRelationTypeParameterName}");
                    unionAll = " UNION ALL ";
                }
            }
            var insertIdsIntoTableCommandQuery = insertIdsIntoTableCommandStringBuilder.ToString();

            var insertIdsIntoTableCommand = dataStoreService.GetDbCommandCreationService().Create(insertIdsIntoTableCommandQuery, CommandType.Text, null, null);
            foreach (var insertIdsIntoTableCommandParameter in insertIdsIntoTableCommandParameters)
            {
                insertIdsIntoTableCommand.Parameters?.Add(insertIdsIntoTableCommandParameter);
            }

            // The insert joins the same connection and transaction so it writes into the session's
            // temporary table.
            insertIdsIntoTableCommand.Connection = dataStoreService.GetDbConnection();
            insertIdsIntoTableCommand.Transaction = dataStoreService.GetDbTransaction();

            return insertIdsIntoTableCommand;
        }
    }
}
