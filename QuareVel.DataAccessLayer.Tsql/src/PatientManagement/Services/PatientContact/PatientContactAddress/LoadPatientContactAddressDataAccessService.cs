/*
 * Loads contact addresses either by address ID or by owning contact, in synchronous and
 * asynchronous forms, from the DataStorePatientAndTests store. Single-address loads use the
 * generic data manipulation service to build a select on the Id column and return the first entity
 * or the default. Loads by contact build T-SQL text that joins the contact address table to the
 * contact-to-address association table, with table and column names taken from schema information.
 * Those table descriptors are fetched once, lazily, by Initialize under a lock, and each public
 * method calls Initialize before building its command; errors inside each method's try block are
 * logged and rethrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.PatientContact.PatientContactAddress;
using QuareVel.DataStore.Contracts.Services;
using PATH.Database.Contracts.Model.Schema.Column;
using PATH.Database.Contracts.Services.Schema;
using QuareVel.Extensions.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement.Model;

namespace QuareVel.DataAccessLayer.Tsql.PatientManagement.Services.PatientContact.PatientContactAddress;

internal class LoadPatientContactAddressDataAccessService : ILoadPatientContactAddressDataAccessService
{
    private readonly ILogger _logger;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    private readonly IProvideSchemaInformationService _schemaInformationService;
    private readonly IProvideStringExtensionsService _stringService;

    /// <summary>
    /// Schema descriptors for the address and association tables; null until Initialize runs, and
    /// GetLoadContactAddressesCommand refuses to run while either is null.
    /// </summary>
    private IDatabaseTable _contactAddressTable;
    private IDatabaseTable _contactToContactAddressAssociationTable;

    /// <summary>
    /// Set last inside the lock, after both tables are assigned, so a true value means both
    /// descriptors are in place.
    /// </summary>
    private bool _isInitialized;
    private readonly object _initializationLocker = new();

    public LoadPatientContactAddressDataAccessService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService, ITypeResolverService typeResolverService, IProvideStringExtensionsService stringService)
    {
        if (typeResolverService is null) throw new ArgumentNullException(nameof(typeResolverService));
        if (logFactoryService is null) throw new ArgumentNullException(nameof(logFactoryService));
        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _stringService = stringService ?? throw new ArgumentNullException(nameof(stringService));

        // Resolved with the same registration key as the data store, so the table and column names
        // describe the store the commands run against.
        _schemaInformationService = typeResolverService.Resolve<IProvideSchemaInformationService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);
        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    public ContactAddress LoadPatientContactAddress(Guid contactAddressId)
    {
        // Started outside the try block, so a failure to start the store is not logged here.
        var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

        try
        {
            // Called here even though the single-address command does not read the table
            // descriptors.
            Initialize();

            var command = GetLoadContactAddressCommand(databaseStoreService, contactAddressId);
            var entitiesProviderService = databaseStoreService.GetEntitiesProviderService<ContactAddress>();
            var contactAddresses = entitiesProviderService.Get(command);
            // When no row matches, FirstOrDefault returns the default value instead of throwing,
            // and any rows after the first are ignored.
            return contactAddresses.FirstOrDefault();
        }
        catch (Exception ex)
        {
            _logger.Error(ex, $"Failure while loading contact address for contact address ID \"{contactAddressId}\".");
            throw;
        }
    }

    public async Task<ContactAddress> LoadPatientContactAddressAsync(Guid contactAddressId, CancellationToken cancellationToken)
    {
        var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

        try
        {
            Initialize();

            var command = GetLoadContactAddressCommand(databaseStoreService, contactAddressId);
            var entitiesProviderService = databaseStoreService.GetEntitiesProviderService<ContactAddress>();
            // Awaited inside the try block, so failures raised while the query runs are logged
            // with the async-marked message.
            var contactAddresses = await entitiesProviderService.GetAsync(command, cancellationToken);
            return contactAddresses.FirstOrDefault();
        }
        catch (Exception ex)
        {
            _logger.Error(ex, $"Failure while loading contact address for contact address ID \"{contactAddressId}\" (async).");
            throw;
        }
    }

    /// <summary>
    /// The addressType argument is passed on; when it is null, addresses of every type are
    /// returned.
    /// </summary>
    public IEnumerable<ContactAddress> LoadPatientContactAddressesByContact(Guid contactId, AddressType? addressType)
    {
        // The result of Get is returned as it is, without FirstOrDefault, so callers receive every
        // matching address, possibly none.
        var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

        try
        {
            Initialize();

            var command = GetLoadContactAddressesCommand(databaseStoreService, contactId, addressType);
            var entitiesProviderService = databaseStoreService.GetEntitiesProviderService<ContactAddress>();
            var contactAddresses = entitiesProviderService.Get(command);

            return contactAddresses;
        }
        catch (Exception ex)
        {
            _logger.Error(ex, $"Failure while loading contact address for contact ID \"{contactId}\".");
            throw;
        }
    }

    public async Task<IEnumerable<ContactAddress>> LoadPatientContactAddressesByContactAsync(Guid contactId, AddressType? addressType, CancellationToken cancellationToken)
    {
        var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

        try
        {
            Initialize();

            var command = GetLoadContactAddressesCommand(databaseStoreService, contactId, addressType);
            var entitiesProviderService = databaseStoreService.GetEntitiesProviderService<ContactAddress>();
            var contactAddresses = await entitiesProviderService.GetAsync(command, cancellationToken);

            return contactAddresses;
        }
        catch (Exception ex)
        {
            _logger.Error(ex, $"Failure while loading contact address for contact ID \"{contactId}\" (async).");
            throw;
        }
    }

    /// <summary>
    /// Selects all mapped columns of ContactAddress for one Id; Guid.Empty is refused with an
    /// ArgumentNullException carrying the parameter name.
    /// </summary>
    private IDbCommand GetLoadContactAddressCommand(IProvideDatabaseDataStoreService databaseStoreService, Guid contactAddressId)
    {
        if (databaseStoreService is null) throw new ArgumentNullException(nameof(databaseStoreService));
        if (contactAddressId == Guid.Empty) throw new ArgumentNullException(nameof(contactAddressId));

        var dataManipulationService = databaseStoreService.GetDataManipulationService<ContactAddress>();
        var command = dataManipulationService.UseAllColumns().WhereColumnValue(ca => ca.Id, contactAddressId).GetSelectCommand(databaseStoreService);

        return command;
    }

    /// <summary>
    /// Reads both table descriptors, so Initialize must have run first or InvalidOperationException
    /// is thrown; a Guid.Empty contact ID is refused as well.
    /// </summary>
    private IDbCommand GetLoadContactAddressesCommand(IProvideDatabaseDataStoreService databaseStoreService, Guid contactId, AddressType? addressType)
    {
        if (_contactToContactAddressAssociationTable is null) throw new InvalidOperationException($"{nameof(_contactToContactAddressAssociationTable)} is undefined");
        if (_contactAddressTable is null) throw new InvalidOperationException($"{nameof(_contactAddressTable)} is undefined");
        if (databaseStoreService is null) throw new ArgumentNullException(nameof(databaseStoreService));
        if (contactId == Guid.Empty) throw new ArgumentNullException(nameof(contactId));

        const string whereKeyword = "WHERE";
        var commandParameterService = databaseStoreService.GetDbCommandParameterService();
        // The requested parameter name is the WHERE keyword followed by the column name, e.g. a
        // column named ContactId gives WHEREContactId; the SQL text below uses the ParameterName
        // that Create returns, so text and parameter stay matched whatever Create does with the
        // name.
        var contactParameter = commandParameterService.Create(whereKeyword + _contactToContactAddressAssociationTable.Columns["ContactId"].Name
                                                            , contactId
                                                            , false
                                                            , DatabaseColumnType.Binary16
                                                            , parameterDirection: ParameterDirection.Input);

        // Stays null when no address type is given; the same addressType != null test guards its
        // use in the SQL text and in the parameter list.
        IDbDataParameter addressTypeParameter = null;
        if (addressType != null)
        {
            addressTypeParameter = commandParameterService.Create(whereKeyword + _contactToContactAddressAssociationTable.Columns["AddressType"].Name
                                                                , addressType
                                                                , false
                                                                , DatabaseColumnType.Binary2
                                                                , parameterDirection: ParameterDirection.Input);
        }

        // CA stands for the address table and CCA for the association table in the statement
        // below.
        const string contactAddressTableAlias = "CA";
        const string contactToContactAddressAssociationTableAlias = "CCA";
        var commandStringBuilder = new StringBuilder();
        commandStringBuilder.Append(" SELECT ");
        // All fourteen selected columns come from the address table, each named through the schema
        // descriptor; the association table takes part only in the join and the filter.
        commandStringBuilder.Append($"  {contactAddressTableAlias}.{_contactAddressTable.Columns["Id"].Name}");
        commandStringBuilder.Append($", {contactAddressTableAlias}.{_contactAddressTable.Columns["Address1"].Name}");
        commandStringBuilder.Append($", {contactAddressTableAlias}.{_contactAddressTable.Columns["Address2"].Name}");
        commandStringBuilder.Append($", {contactAddressTableAlias}.{_contactAddressTable.Columns["City"].Name}");
        commandStringBuilder.Append($", {contactAddressTableAlias}.{_contactAddressTable.Columns["Zip"].Name}");
        commandStringBuilder.Append($", {contactAddressTableAlias}.{_contactAddressTable.Columns["State"].Name}");
        commandStringBuilder.Append($", {contactAddressTableAlias}.{_contactAddressTable.Columns["Country"].Name}");
        commandStringBuilder.Append($", {contactAddressTableAlias}.{_contactAddressTable.Columns["Phone"].Name}");
        commandStringBuilder.Append($", {contactAddressTableAlias}.{_contactAddressTable.Columns["CellPhone"].Name}");
        commandStringBuilder.Append($", {contactAddressTableAlias}.{_contactAddressTable.Columns["Fax"].Name}");
        commandStringBuilder.Append($", {contactAddressTableAlias}.{_contactAddressTable.Columns["Email"].Name}");
        commandStringBuilder.Append($", {contactAddressTableAlias}.{_contactAddressTable.Columns["Comment"].Name}");
        commandStringBuilder.Append($", {contactAddressTableAlias}.{_contactAddressTable.Columns["Created"].Name}");
        commandStringBuilder.Append($", {contactAddressTableAlias}.{_contactAddressTable.Columns["Modified"].Name}");
        // Table names are wrapped in square brackets so they are quoted as T-SQL identifiers.
        commandStringBuilder.Append($"  FROM      [{_contactAddressTable.Name}] as {contactAddressTableAlias}");
        commandStringBuilder.Append($" INNER JOIN [{_contactToContactAddressAssociationTable.Name}] as {contactToContactAddressAssociationTableAlias}");
        // Joining address Id to association ContactAddressId yields one row per association row
        // that links an address to a contact.
        commandStringBuilder.Append($"        ON {contactAddressTableAlias}.{_contactAddressTable.Columns["Id"].Name} = {contactToContactAddressAssociationTableAlias}.{_contactToContactAddressAssociationTable.Columns["ContactAddressId"].Name}");
        var whereClause = whereKeyword;
        // The first condition is prefixed with WHERE; after it the prefix becomes AND for the
        // optional address type condition.
        commandStringBuilder.Append($" {whereClause} {contactToContactAddressAssociationTableAlias}.{_contactToContactAddressAssociationTable.Columns["ContactId"].Name} = {contactParameter.ParameterName}");
        whereClause = " AND ";
        if (addressType != null)
        {
            // With addressType null the statement ends at the contact filter; with a value it
            // gains a second condition, e.g. AND CCA.<address type column> = <address type
            // parameter>.
            commandStringBuilder.Append($" {whereClause} {contactToContactAddressAssociationTableAlias}.{_contactToContactAddressAssociationTable.Columns["AddressType"].Name} = {addressTypeParameter.ParameterName}");
        }
        // The builder pads each fragment with spaces; the string service's TrimWhiteSpaces is
        // applied to the whole text before it becomes the command.
        var commandString = _stringService.TrimWhiteSpaces(commandStringBuilder.ToString());
        var command = databaseStoreService.GetDbCommandCreationService().Create(commandString);
        // Parameters are attached after the command exists; the null-conditional operator skips
        // the add when the command has no Parameters collection.
        command.Parameters?.Add(contactParameter);
        if (addressType != null)
        {
            command.Parameters?.Add(addressTypeParameter);
        }
        // Done as the last step, once text and parameters are set, so the returned command can go
        // straight to the entities provider.
        databaseStoreService.AssignTransactionOrConnection(command);

        return command;
    }

    /// <summary>
    /// Double-checked lazy initialization: the unlocked check avoids the lock after the first run,
    /// and the check inside the lock stops a second waiting thread from reading the schema again.
    /// </summary>
    private void Initialize()
    {
        if (_isInitialized) return;

        lock (_initializationLocker)
        {
            if (_isInitialized) return;

            // Indexing the schema service by entity type yields the table descriptor whose Name
            // and Columns the by-contact query reads.
            _contactAddressTable = _schemaInformationService[typeof(ContactAddress)];
            _contactToContactAddressAssociationTable = _schemaInformationService[typeof(ContactToContactAddressAssociation)];

            _isInitialized = true;
        }
    }
}
