/*
 * Loads contact address associations for a set of contact IDs and address types. It stages the
 * requested pairs in a SQL Server local temporary table and joins that table with the association
 * table. Each load method creates the table, inserts the ID and type pairs in slices of 50 IDs,
 * runs the join, materializes the result and drops the table, timing each step in debug log
 * entries. Every command uses the connection and transaction of the started data store, which
 * keeps all of them in the single session where the temporary table is visible. The synchronous
 * and asynchronous methods follow the same sequence.
 */
using System.Data;
using System.Diagnostics;
using System.Text;
using PATH.Database.Contracts.Model.Schema.Column;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.ContactAddressAssociations;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement.Model;

namespace QuareVel.DataAccessLayer.Tsql.PatientManagement.Services.ContactAddressAssociations;

internal class LoadContactAddressAssociationDataAccessService :
	ILoadContactAddressAssociationDataAccessService
{
	/// <summary>
	/// Never holds data. Its property names feed nameof to name the temporary table's columns and
	/// the parameters that fill them, so renaming a property renames those columns as well.
	/// </summary>
	private static class TemporaryIdTable
	{
		public static Guid? Id { get; set; }

		public static int AddressType { get; set; }
	}

	private readonly ILogger _logger;

	private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

	/// <summary>
	/// The # prefix makes this a local temporary table scoped to the database session. Hyphens in
	/// the GUID are replaced because they are not allowed in an unbracketed identifier. The name is
	/// fixed per instance, so every call on one instance creates and drops the same table, and a
	/// create under that name fails in a session where the table still exists.
	/// </summary>
	private readonly string _temporaryTableName = $"#TMPCOAIDS_{Guid.NewGuid().ToString().Replace("-", "_")}";

	public LoadContactAddressAssociationDataAccessService(
		ILogFactoryService logFactoryService,
		IProvideDataStoreFactoryService dataStoreFactoryService)
	{
		if (logFactoryService == null)
		{
			throw new ArgumentNullException(nameof(logFactoryService));
		}

		_dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));

		_logger = logFactoryService.Create(Constants.LoggerName);
	}

	public IEnumerable<ContactToContactAddressAssociation> LoadByContactIds(
		IEnumerable<Guid>? contactIds,
		IEnumerable<AddressType>? addressTypes)
	{
		// Null and empty inputs are treated alike and both are rejected with
		// ArgumentOutOfRangeException. Address types are cast to their int values for use as
		// parameters.
		var idList = (contactIds?.ToArray()) ?? [];
		var addressTypeList = addressTypes?.Select(v => (int)v).ToList() ?? new List<int>();

		if (!idList.Any())
		{
			throw new ArgumentOutOfRangeException(nameof(contactIds));
		}

		if (!addressTypeList.Any())
		{
			throw new ArgumentOutOfRangeException(nameof(addressTypes));
		}

		var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

		IEnumerable<ContactToContactAddressAssociation> contactAddressAssociations;

		// Create a temporary table to hold the contact IDs.
		// Insert the contact IDs into the temporary table.
		try
		{
			// create the temporary GUID table
			var stopwatch = new Stopwatch();
			stopwatch.Start();

			stopwatch.Start();
			databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(GetCreateTemporaryIdTableCommand(databaseStoreService));

			stopwatch.Stop();

			_logger.Debug($"Create table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
			stopwatch.Reset();

			// insert the contact ID information
			stopwatch.Start();

			// split the input list into chunks to avoid overloading the database query.
			var chunkSize = 50;
			// The loop takes successive slices of 50 IDs until Skip returns nothing. Example: 120
			// IDs with 2 address types give slices of 50, 50 and 20 IDs, inserting 100, 100 and 40
			// rows. Each command carries one parameter per ID plus one per row, so a full slice
			// has 150.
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

				// Pairs every ID with every requested address type. The table's primary key on Id
				// and AddressType means that duplicate IDs anywhere in the input, or duplicate
				// address types, make an insert fail.
				var insertCommand = GetInsertIdsIntoTemporaryIdTableCommand(databaseStoreService, chunkIds, addressTypeList);
				databaseStoreService.GetDbCommandExecutionService().ExecuteScalar(insertCommand);

				// increment the counter
				processedIds += chunkIds.Count;
			}

			stopwatch.Stop();

			_logger.Debug($"Insert of {idList.Length} IDs into table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
			stopwatch.Reset();

			stopwatch.Start();
			// The inner join on both ContactId and AddressType returns only associations whose
			// contact and type were both requested.
			var load = GetPatientContactAssociationsLoadCommand(databaseStoreService);
			var contactAssociationsService = databaseStoreService.GetEntitiesProviderService<ContactToContactAddressAssociation>();
			// ToList materializes the rows before the temporary table is dropped below, so the
			// result no longer depends on that table.
			contactAddressAssociations = contactAssociationsService.Get(load).ToList();

			stopwatch.Stop();

			_logger.Debug($"Loading {contactAddressAssociations.Count()} contact address assocciation records took {stopwatch.ElapsedMilliseconds:N0} ms");
			stopwatch.Restart();

			// Removes the table so the name is free for the next call on this instance.
			var dropCommand = GetDropTemporaryIdTableCommand(databaseStoreService);
			databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(dropCommand);
			stopwatch.Stop();

			_logger.Debug($"Dropping temporary table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
		}
		catch (Exception ex)
		{
			// A failure at any step is logged here and rethrown with its original stack trace.
			_logger.Error(ex, "Failure while loading contact address associations.");
			throw;
		}

		return contactAddressAssociations;
	}

	public async Task<IEnumerable<ContactToContactAddressAssociation>> LoadByContactIdsAsync(
		IEnumerable<Guid>? contactIds,
		IEnumerable<AddressType>? addressTypes,
		CancellationToken cancellationToken)
	{
		// Uses the same validation and steps as LoadByContactIds, but with the async execution
		// methods, passing cancellationToken to each.
		var idList = (contactIds?.ToArray()) ?? [];
		var addressTypeList = addressTypes?.Select(v => (int)v).ToList() ?? [];

		if (!idList.Any())
		{
			throw new ArgumentOutOfRangeException(nameof(contactIds));
		}

		if (!addressTypeList.Any())
		{
			throw new ArgumentOutOfRangeException(nameof(addressTypes));
		}

		var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

		IEnumerable<ContactToContactAddressAssociation> contactAddressAssociations;

		// Create a temporary table to hold the contact IDs.
		// Insert the contact IDs into the temporary table.
		try
		{
			// create the temporary GUID table
			var stopwatch = new Stopwatch();
			stopwatch.Start();

			stopwatch.Start();
			await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(GetCreateTemporaryIdTableCommand(databaseStoreService), cancellationToken);

			stopwatch.Stop();

			_logger.Debug($"Create table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
			stopwatch.Reset();

			// insert the contact ID information
			stopwatch.Start();

			// split the input list into chunks to avoid overloading the database query.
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

				var insertCommand = GetInsertIdsIntoTemporaryIdTableCommand(databaseStoreService, chunkIds, addressTypeList);
				await databaseStoreService.GetDbCommandExecutionService().ExecuteScalarAsync(insertCommand, cancellationToken);

				// increment the counter
				processedIds += chunkIds.Count;
			}

			stopwatch.Stop();

			_logger.Debug($"Insert of {idList.Length} IDs into table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
			stopwatch.Reset();

			stopwatch.Start();
			var load = GetPatientContactAssociationsLoadCommand(databaseStoreService);
			var contactAssociationsService = databaseStoreService.GetEntitiesProviderService<ContactToContactAddressAssociation>();
			// Awaited and then materialized with ToList, as in the synchronous method, before the
			// table is dropped.
			var associations = await contactAssociationsService.GetAsync(load, cancellationToken);
			contactAddressAssociations = associations.ToList();

			stopwatch.Stop();

			_logger.Debug($"Loading {contactAddressAssociations.Count()} contact address assocciation records took {stopwatch.ElapsedMilliseconds:N0} ms");
			stopwatch.Restart();

			var dropCommand = GetDropTemporaryIdTableCommand(databaseStoreService);
			await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(dropCommand, cancellationToken);
			stopwatch.Stop();

			_logger.Debug($"Dropping temporary table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms (async)");
		}
		catch (Exception ex)
		{
			_logger.Error(ex, "Failure while loading contact address associations. (async)");
			throw;
		}

		return contactAddressAssociations;
	}

	/// <summary>
	/// Builds SELECT columns FROM the temporary table AS TMPIDS INNER JOIN
	/// [ContactToContactAddressAssociation] AS CONADR, matching on contact ID and address type. The
	/// joined table name comes from the entity class name, and the data manipulation service
	/// produces the column list for the CONADR alias.
	/// </summary>
	private IDbCommand GetPatientContactAssociationsLoadCommand(IProvideDatabaseDataStoreService databaseStoreService)
	{
		var entityName = "CONADR";

		const string tableNameTmpIds = "TMPIDS";

		// join the temporary table with the contact address associations together
		var columns = databaseStoreService
			.GetDataManipulationService<ContactToContactAddressAssociation>()
			.UseAllColumns()
			.GetColumnNames(entityName);

		var selectCommand = new StringBuilder();
		selectCommand.Append("SELECT ");
		selectCommand.Append($" {columns}");
		selectCommand.Append($" FROM {_temporaryTableName} as {tableNameTmpIds}");
		selectCommand.Append($" INNER JOIN [{nameof(ContactToContactAddressAssociation)}] as {entityName}");
		selectCommand.Append($" ON  {entityName}.{nameof(ContactToContactAddressAssociation.ContactId)}   = {tableNameTmpIds}.{nameof(TemporaryIdTable.Id)}");
		selectCommand.Append($" AND {entityName}.{nameof(ContactToContactAddressAssociation.AddressType)} = {tableNameTmpIds}.{nameof(TemporaryIdTable.AddressType)}");

		var sqlStatement = selectCommand.ToString();

		var command = databaseStoreService.GetDbCommandCreationService().Create(sqlStatement);

		// Must run on the same connection and transaction as the create and insert commands,
		// because a local temporary table is visible only in the session that created it.
		command.Connection = databaseStoreService.GetDbConnection();
		command.Transaction = databaseStoreService.GetDbTransaction();

		return command;
	}

	/// <summary>
	/// Creates Id as uniqueidentifier and AddressType as smallint, both NOT NULL, then adds a
	/// composite primary key on the pair, so each ID and type combination can appear only once.
	/// </summary>
	private IDbCommand GetCreateTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService)
	{
		var command = new StringBuilder();

		command.Append($"CREATE TABLE {_temporaryTableName} (");
		command.Append($"  [{nameof(TemporaryIdTable.Id)}] uniqueIdentifier NOT NULL");
		command.Append($", [{nameof(TemporaryIdTable.AddressType)}] smallint NOT NULL);");
		command.Append($" ALTER TABLE {_temporaryTableName} ADD CONSTRAINT [PK_{_temporaryTableName}] PRIMARY KEY ({nameof(TemporaryIdTable.Id)}, {nameof(TemporaryIdTable.AddressType)} ASC)");

		var sqlStatement = command.ToString();

		var dbCommand = dataStoreService.GetDbCommandCreationService().Create(sqlStatement);

		dbCommand.Connection = dataStoreService.GetDbConnection();
		dbCommand.Transaction = dataStoreService.GetDbTransaction();

		return dbCommand;
	}

	/// <summary>
	/// Issues DROP TABLE for this instance's temporary table name on the store's connection and
	/// transaction.
	/// </summary>
	private IDbCommand GetDropTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService)
	{
		var command = new StringBuilder();

		command.Append($"DROP TABLE {_temporaryTableName};");

		var sqlStatement = command.ToString();

		var dbCommand = dataStoreService.GetDbCommandCreationService().Create(sqlStatement);

		dbCommand.Connection = dataStoreService.GetDbConnection();
		dbCommand.Transaction = dataStoreService.GetDbTransaction();

		return dbCommand;
	}

	private IDbCommand GetInsertIdsIntoTemporaryIdTableCommand(
		IProvideDatabaseDataStoreService dataStoreService,
		IEnumerable<Guid> ids,
		IEnumerable<int> addressTypes)
	{
		// Reuses the sequence when it is already an array and copies it otherwise, so it can be
		// enumerated once per ID.
		var addressList = addressTypes as int[] ?? addressTypes.ToArray();

		var command = new StringBuilder();

		command.Append($"INSERT INTO {_temporaryTableName} ([{nameof(TemporaryIdTable.Id)}], [{nameof(TemporaryIdTable.AddressType)}])");

		var parameterList = new List<IDbDataParameter>();

		var parameterNo = 0;

		// Starts as a space so the first SELECT has no UNION ALL in front of it, while every later
		// row does.
		string? union = " ";

		foreach (var id in ids)
		{
			var parameterIdName = $"@{nameof(TemporaryIdTable.Id)}{parameterNo++}";

			var parameterId = dataStoreService
				.GetDbCommandParameterService()
				.Create(parameterIdName, id, false, DatabaseColumnType.Guid, parameterDirection: ParameterDirection.Input);

			parameterList.Add(parameterId);

			foreach (var addressType in addressList)
			{
				var parameterAddtypeName = $"@{nameof(TemporaryIdTable.AddressType)}{parameterNo++}";

				var parameterAdd = dataStoreService
					.GetDbCommandParameterService()
					.Create(parameterAddtypeName, addressType, false, DatabaseColumnType.Int, parameterDirection: ParameterDirection.Input);

				parameterList.Add(parameterAdd);

				command.Append($"{union} SELECT {parameterIdName}, {parameterAddtypeName}");
				union = " UNION ALL ";
			}
		}

		var sqlStatement = command.ToString();

		var dbCommand = dataStoreService.GetDbCommandCreationService().Create(sqlStatement);

		foreach (var param in parameterList)
		{
			dbCommand.Parameters?.Add(param);
		}

		// Attaches the store's transaction or connection through AssignTransactionOrConnection,
		// rather than setting both properties as the other command builders do.
		dataStoreService.AssignTransactionOrConnection(dbCommand);

		return dbCommand;
	}
}
