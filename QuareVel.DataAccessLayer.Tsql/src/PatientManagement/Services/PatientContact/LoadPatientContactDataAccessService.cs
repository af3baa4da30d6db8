/*
 * Reads contacts from the patient-and-tests data store, either one contact by its Id or every
 * contact linked to a patient, optionally narrowed to one relation type. Single-contact loads use
 * the generic select builder. The by-patient load writes its own SQL joining the contact table to
 * the patient-contact association table, with table and column names taken from schema
 * information. That schema lookup happens lazily in Initialize, which every public method calls
 * before building a command, so the SQL builder can rely on the cached tables. Each public method
 * logs any failure with the identifier and rethrows it.
 */
using System.Data;
using System.Text;
using PATH.Database.Contracts.Model.Schema.Column;
using PATH.Database.Contracts.Services.Schema;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.DML;
using QuareVel.AdoNetCore.Contracts.Services.Entities;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.PatientContact;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Extensions.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement.Model;

// ReSharper disable once CheckNamespace

namespace QuareVel.DataAccessLayer.Tsql.PatientManagement.Services.PatientContact;

/// <summary>
///     Implements the access to the datastore for loading patient contacts.
/// </summary>
internal class LoadPatientContactDataAccessService : ILoadPatientContactDataAccessService
{
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    private readonly IProvideStringExtensionsService _stringService;
    /// <summary>
    /// Resolved from the type resolver under the data-store key instead of being injected, and read
    /// only by Initialize.
    /// </summary>
    private readonly IProvideSchemaInformationService _schemaInformationService;
    private readonly ILogger                         _logger;
    /// <summary>
    /// Guards the one-time schema lookup so that concurrent first calls fill the cached tables only
    /// once.
    /// </summary>
    private readonly object                          _initializationLocker = new();
            /// <summary>
            /// Set only inside the lock, after both tables are cached; it is read outside the lock
            /// so later calls skip locking.
            /// </summary>
            bool                            _isInitialized;
    /// <summary>
    /// Stays null until Initialize has run; read by the by-patient SQL builder.
    /// </summary>
    private IDatabaseTable _contactTable;
    private IDatabaseTable _patientContactAssociationTable;

    /// <summary>
    ///     Initializes an instance of the <see cref="LoadPatientContactDataAccessService" />.
    /// </summary>
    public LoadPatientContactDataAccessService(ILogFactoryService  logFactoryService,
                                               IProvideDataStoreFactoryService dataStoreFactoryService,
                                               ITypeResolverService          typeResolverService,
                                               IProvideStringExtensionsService stringService)
    {
        // The type resolver is needed only to resolve the schema service here, so it is checked
        // but not stored.
        if (typeResolverService == null)
        {
            throw new ArgumentNullException(nameof(typeResolverService));
        }
        if (logFactoryService == null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }
        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _stringService = stringService ?? throw new ArgumentNullException(nameof(stringService));
        // Resolution happens at construction, so a missing registration fails when the service is
        // created, not on first load.
        _schemaInformationService = typeResolverService.Resolve<IProvideSchemaInformationService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);
        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    /// <inheritdoc />
    public Contact? LoadPatientContact(Guid contactId)
    {
        // Fetched outside the try block, so a failure to start the store is not logged by this
        // method.
        var dataStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(
                                                                                                     DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);
        try
        {
            // Must precede command building. The by-patient builder reads the cached tables, and
            // this path calls it too so that all public methods keep the same order.
            Initialize();
            // An empty contact id makes the builder throw an ArgumentNullException, which is
            // logged and rethrown below.
            var                         command         = GetLoadContactCommand(dataStoreService, contactId);
            IProvideEntitiesService<Contact> entitiesProvider = dataStoreService.GetEntitiesProviderService<Contact>();
            var                         contacts        = entitiesProvider.Get(command);
            // Returns null when no contact has this Id, which matches the nullable return type.
            var                         contact         = contacts.FirstOrDefault();
            return contact;
        }
        catch (Exception exception)
        {
            _logger.Error(exception, $"Failure while loading contact for contact ID \"{contactId}\".");
            throw;
        }
    }

    /// <inheritdoc />
    public async Task<Contact?> LoadPatientContactAsync(Guid              contactId,
                                                        CancellationToken cancellationToken)
    {
        var dataStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(
                                                                                                     DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);
        try
        {
            Initialize();
            var                         command         = GetLoadContactCommand(dataStoreService, contactId);
            IProvideEntitiesService<Contact> entitiesProvider = dataStoreService.GetEntitiesProviderService<Contact>();
            // A cancellation through the token raises an exception that is logged here and
            // rethrown.
            var                         contacts        = await entitiesProvider.GetAsync(command, cancellationToken);
            var                         contact         = contacts.FirstOrDefault();
            return contact;
        }
        catch (Exception exception)
        {
            _logger.Error(exception, $"Failure while loading contact for contact ID \"{contactId}\" (async).");
            throw;
        }
    }

    /// <inheritdoc />
    public IEnumerable<Contact> LoadPatientContactsByPatient(Guid                patientId,
                                                             ContactRelationType? contactRelationType)
    {
        var dataStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(
                                                                                                     DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);
        try
        {
            Initialize();
            var                         command         = GetLoadContactsByPatientCommand(dataStoreService, patientId, contactRelationType);
            IProvideEntitiesService<Contact> entitiesProvider = dataStoreService.GetEntitiesProviderService<Contact>();
            // The sequence from the entities provider is returned as is, with no further filtering
            // or ordering.
            var                         contacts        = entitiesProvider.Get(command);
            return contacts;
        }
        catch (Exception exception)
        {
            _logger.Error(exception, $"Failure while loading contact for patient ID \"{patientId}\".");
            throw;
        }
    }

    /// <inheritdoc />
    public async Task<IEnumerable<Contact>> LoadPatientContactsByPatientAsync(Guid              patientId,
                                                                              ContactRelationType? contactRelationType,
                                                                              CancellationToken cancellationToken)
    {
        var dataStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(
                                                                                                     DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);
        try
        {
            Initialize();
            var                         command         = GetLoadContactsByPatientCommand(dataStoreService, patientId, contactRelationType);
            IProvideEntitiesService<Contact> entitiesProvider = dataStoreService.GetEntitiesProviderService<Contact>();
            var                         contacts        = await entitiesProvider.GetAsync(command, cancellationToken);
            return contacts;
        }
        catch (Exception exception)
        {
            _logger.Error(exception, $"Failure while loading contact for patient ID \"{patientId}\" (async).");
            throw;
        }
    }

    /// <summary>
    /// Builds a SELECT of every Contact column with one equality condition on Id, using the generic
    /// builder bound to the given store.
    /// </summary>
    private IDbCommand GetLoadContactCommand(IProvideDatabaseDataStoreService databaseStoreService,
                                             Guid                      contactId)
    {
        if (databaseStoreService == null)
        {
            throw new ArgumentNullException(nameof(databaseStoreService));
        }
        // Callers see an ArgumentNullException, not an out-of-range exception, for an empty GUID.
        if (contactId == Guid.Empty)
        {
            throw new ArgumentNullException(nameof(contactId));
        }
        IProvideDataManipulationCommandService<Contact> dataManipulationService = databaseStoreService.GetDataManipulationService<Contact>();
        var command = dataManipulationService.UseAllColumns()
                                             .WhereColumnValue(c => c.Id, contactId)
                                             .GetSelectCommand(databaseStoreService);
        return command;
    }

    private IDbCommand GetLoadContactsByPatientCommand(IProvideDatabaseDataStoreService databaseStoreService,
                                                       Guid                      patientId,
                                                       ContactRelationType?      contactRelationType)
    {
        if (databaseStoreService == null)
        {
            throw new ArgumentNullException(nameof(databaseStoreService));
        }
        if (patientId == Guid.Empty)
        {
            throw new ArgumentNullException(nameof(patientId));
        }
        // Initialize must have run before this builder is called; otherwise it throws here.
        if (_patientContactAssociationTable == null)
        {
            throw new InvalidOperationException("_patientContactAssociationTable is undefined");
        }
        var sqlWhere          = "WHERE";
        // The name passed to Create is the text WHERE followed by the schema column name. The SQL
        // below refers to the parameter through ParameterName, so the placeholder matches whatever
        // name Create settles on.
        var patientIdParameter = databaseStoreService.GetDbCommandParameterService()
                                                     .Create($"{sqlWhere}{_patientContactAssociationTable.Columns["PatientId"].Name}", patientId,
                                                             false, DatabaseColumnType.Guid, null,
                                                             ParameterDirection.Input);
        // Stays null without a relation type; it is only dereferenced under the same HasValue
        // check.
        IDbDataParameter? relationParameter = null;
        if (contactRelationType.HasValue)
        {
            // The relation is passed as an enum-typed input parameter, and the condition uses the
            // schema name of the RelationToPatient column.
            relationParameter = databaseStoreService.GetDbCommandParameterService()
                                                    .Create($"{sqlWhere}{_patientContactAssociationTable.Columns["RelationToPatient"].Name}", contactRelationType, false, DatabaseColumnType.Enum, null,
                                                            ParameterDirection.Input);
        }
        // GetColumnNames prefixes every selected column with the contact alias, so only contact
        // columns are returned and the rows map to Contact.
        var contactAlias = "C";
        var patientContactAssociationAlias = "PCA";
        var columnNames = databaseStoreService.GetDataManipulationService<Contact>()
                                              .UseAllColumns()
                                              .GetColumnNames(contactAlias);
        var sql = new StringBuilder();
        sql.Append($" SELECT ");
        sql.Append($" {columnNames}");
        sql.Append($"  FROM      [{_contactTable.Name}] as {contactAlias}");
        sql.Append($" INNER JOIN [{_patientContactAssociationTable.Name}] as {patientContactAssociationAlias}");
        // The inner join yields one row per matching association. For example, a contact linked to
        // the same patient twice with different relations appears twice when no relation filter is
        // given.
        sql.Append($"        ON {contactAlias}.{_contactTable.Columns["Id"].Name} = {patientContactAssociationAlias}.{_patientContactAssociationTable.Columns["ContactId"].Name}");
        // The first condition uses WHERE, and the keyword then switches to AND so the optional
        // relation condition can follow.
        sqlWhere = "WHERE";
        sql.Append($" {sqlWhere} {patientContactAssociationAlias}.{_patientContactAssociationTable.Columns["PatientId"].Name} = {patientIdParameter.ParameterName}");
        sqlWhere = " AND ";
        if (contactRelationType.HasValue)
        {
            // With a relation given, the text ends in two conditions: the patient column equals
            // the patient parameter, and the relation column equals the relation parameter.
            sql.Append($" {sqlWhere} {patientContactAssociationAlias}.{_patientContactAssociationTable.Columns["RelationToPatient"].Name} = {relationParameter.ParameterName}");
        }
        // Every fragment starts with a space so that parts never run together. The string service
        // then adjusts that whitespace before the text becomes the command.
        var trimmedSql = _stringService.TrimWhiteSpaces(sql.ToString());
        // Created as plain text with no parameters; they are attached in the next steps.
        var command = databaseStoreService.GetDbCommandCreationService()
                                          .Create(trimmedSql, CommandType.Text, null, null);
        // Parameters are attached under the same condition as the SQL text, so the relation
        // parameter is added only when its placeholder exists.
        command.Parameters?.Add(patientIdParameter);
        if (contactRelationType.HasValue)
        {
            command.Parameters?.Add(relationParameter);
        }
        // This hand-built command gets the store's transaction or connection here, whereas the
        // generic builders receive the store directly.
        databaseStoreService.AssignTransactionOrConnection(command);
        return command;
    }

    /// <summary>
    /// Uses double-checked locking: a fast unlocked check, then a second check inside the lock, so
    /// the schema lookup runs once even under concurrent first calls.
    /// </summary>
    private void      Initialize()
    {
        if (_isInitialized)
        {
            return;
        }
        lock (_initializationLocker)
        {
            if (_isInitialized)
            {
                return;
            }
            // The schema service is indexed by entity type and returns that type's table metadata,
            // including column names.
            _contactTable               = _schemaInformationService[typeof(Contact)];
            _patientContactAssociationTable = _schemaInformationService[typeof(PatientContactAssociation)];
            _isInitialized = true;
        }
    }
}
