/*
 * Every public delete follows the same steps. It validates its IDs and starts the
 * patient-and-tests data store. It then builds a filtered DELETE through one private builder, runs
 * it and checks the affected row count. The overloads differ only in the filters they pass:
 * address and contact, address alone, or contact and address type. Each has a sync and an async
 * form; the async form passes a cancellation token to execution. Failures other than
 * DataStoreException are logged with the filter values and rethrown unchanged.
 */
using System;
using System.Data;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.PatientContact.PatientContactAddress;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement.Model;

namespace QuareVel.DataAccessLayer.Tsql.PatientManagement.Services.PatientContact.PatientContactAddress;

/// <summary>
/// Removes links between contacts and addresses, filtered by address, contact, address type, or a
/// combination of them.
/// </summary>
internal class DeletePatientContactToContactAddressAssociationDataAccessService : IDeletePatientContactToContactAddressAssociationDataAccessService
{
    private readonly ILogger _logger;
    /// <summary>
    /// Only the factory is kept, so each call asks it for a started store afresh instead of holding
    /// one store across calls.
    /// </summary>
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

    public DeletePatientContactToContactAddressAssociationDataAccessService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService)
    {
        // The log factory is used only to create the logger below, so it is checked but not
        // stored.
        if (logFactoryService is null) throw new ArgumentNullException(nameof(logFactoryService));
        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));

        // This is the same logger name the address load and delete services in this namespace use,
        // so their entries share one logger.
        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    public void DeletePatientContactToContactAddressAssociation(Guid contactAddressId, Guid contactId)
    {
        if (contactAddressId == Guid.Empty) throw new ArgumentOutOfRangeException(nameof(contactAddressId));
        if (contactId == Guid.Empty) throw new ArgumentOutOfRangeException(nameof(contactId));
        // The store is obtained before the try block, so a failure to start it is neither caught
        // nor logged by this method.
        var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

        try
        {
            // Both IDs are given, so exactly one link must match; any other row count is a
            // failure.
            var command = GetDeleteContactToContactAddressAssociationCommand(databaseStoreService, contactAddressId, contactId, null);
            // ExecuteNonQuery returns the number of rows the DELETE affected, which the next check
            // compares to one.
            var rows = databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(command);
            // DataStoreException is excluded from the catch filter below, so this failure reaches
            // the caller without a log entry.
            if (rows != 1) throw new DataStoreException("Contact to contact address association could not be deleted");
        }
        catch (Exception ex) when (ex.GetType() != typeof(DataStoreException))
        {
            _logger.Error(ex, $"Failure while deleting contact to contact address association with contact address ID \"{contactAddressId}\" and contact ID \"{contactId}\".");
            // A bare throw rethrows the same exception object, so callers see the original type
            // and stack trace after logging.
            throw;
        }
    }

    public async Task DeletePatientContactToContactAddressAssociationAsync(Guid contactAddressId, Guid contactId, CancellationToken cancellationToken)
    {
        if (contactAddressId == Guid.Empty) throw new ArgumentOutOfRangeException(nameof(contactAddressId));
        // These checks run before any store is started, so an empty ID costs no connection work.
        if (contactId == Guid.Empty) throw new ArgumentOutOfRangeException(nameof(contactId));
        var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

        try
        {
            var command = GetDeleteContactToContactAddressAssociationCommand(databaseStoreService, contactAddressId, contactId, null);
            // OperationCanceledException from the token is not a DataStoreException, so a
            // cancelled call is logged like any other failure before it is rethrown.
            var rows = await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(command, cancellationToken);
            // For example, if the contact was never linked to that address, rows is 0 and a
            // DataStoreException is raised.
            if (rows != 1) throw new DataStoreException("Contact to contact address association could not be deleted");
        }
        catch (Exception ex) when (ex.GetType() != typeof(DataStoreException))
        {
            _logger.Error(ex, $"Failure while deleting contact to contact address association with contact address ID \"{contactAddressId}\" and contact ID \"{contactId}\" (async).");
            throw;
        }
    }

    /// <summary>
    /// Removes every link of one address, whatever contact it belongs to.
    /// </summary>
    public void DeletePatientContactToContactAddressAssociation(Guid contactAddressId)
    {
        // No contact ID is taken here, so only the address ID needs validating.
        if (contactAddressId == Guid.Empty) throw new ArgumentOutOfRangeException(nameof(contactAddressId));
        var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

        try
        {
            // Passing null for contact and address type leaves the address as the only filter, so
            // the links of every contact to this address match.
            var command = GetDeleteContactToContactAddressAssociationCommand(databaseStoreService, contactAddressId, null, null);
            var rows = databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(command);
            // Unlike the other overloads, several rows are expected here, so only zero affected
            // rows counts as failure.
            if (rows < 1) throw new DataStoreException("Contact to contact address association could not be deleted");
        }
        catch (Exception ex) when (ex.GetType() != typeof(DataStoreException))
        {
            _logger.Error(ex, $"Failure while deleting contact to contact address association with contact address ID \"{contactAddressId}\".");
            throw;
        }
    }

    public async Task DeletePatientContactToContactAddressAssociationAsync(Guid contactAddressId, CancellationToken cancellationToken)
    {
        if (contactAddressId == Guid.Empty) throw new ArgumentOutOfRangeException(nameof(contactAddressId));
        var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

        try
        {
            var command = GetDeleteContactToContactAddressAssociationCommand(databaseStoreService, contactAddressId, null, null);
            var rows = await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(command, cancellationToken);
            // For example, an address linked to three contacts gives rows 3, which succeeds; an
            // address with no links gives 0, which fails.
            if (rows < 1) throw new DataStoreException("Contact to contact address association could not be deleted");
        }
        catch (Exception ex) when (ex.GetType() != typeof(DataStoreException))
        {
            _logger.Error(ex, $"Failure while deleting contact to contact address association with contact address ID \"{contactAddressId}\" (async).");
            throw;
        }
    }

    /// <summary>
    /// Removes the link of one contact for one address type; exactly one row must be affected.
    /// </summary>
    public void DeletePatientContactToContactAddressAssociation(Guid contactId, AddressType addressType)
    {
        // AddressType is a non-nullable enum here, so it needs no check and always becomes a
        // filter in the builder.
        if (contactId == Guid.Empty) throw new ArgumentOutOfRangeException(nameof(contactId));
        var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

        try
        {
            // The address ID is null, so matching rests on contact and type alone. A count of 0,
            // or of 2 when two links share that contact and type, raises DataStoreException below.
            var command = GetDeleteContactToContactAddressAssociationCommand(databaseStoreService, null, contactId, addressType);
            var rows = databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(command);
            if (rows != 1) throw new DataStoreException("Contact to contact address association could not be deleted");
        }
        catch (Exception ex) when (ex.GetType() != typeof(DataStoreException))
        {
            _logger.Error(ex, $"Failure while deleting contact to contact address association with contact ID \"{contactId}\" and address type \"{addressType}\".");
            throw;
        }
    }

    public async Task DeletePatientContactToContactAddressAssociationAsync(Guid contactId, AddressType addressType, CancellationToken cancellationToken)
    {
        // Same validation as the synchronous contact-and-type overload; the address type is not
        // checked.
        if (contactId == Guid.Empty) throw new ArgumentOutOfRangeException(nameof(contactId));
        var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

        try
        {
            var command = GetDeleteContactToContactAddressAssociationCommand(databaseStoreService, null, contactId, addressType);
            var rows = await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(command, cancellationToken);
            if (rows != 1) throw new DataStoreException("Contact to contact address association could not be deleted");
        }
        catch (Exception ex) when (ex.GetType() != typeof(DataStoreException))
        {
            _logger.Error(ex, $"Failure while deleting contact to contact address association with contact ID \"{contactId}\" and address type \"{addressType}\" (async).");
            throw;
        }
    }

    /// <summary>
    /// Each non-null argument adds one equality filter. If all three were null the delete would
    /// have no filter, but every public caller passes at least one ID.
    /// </summary>
    private static IDbCommand GetDeleteContactToContactAddressAssociationCommand(IProvideDatabaseDataStoreService databaseStoreService, Guid? contactAddressId, Guid? contactId, AddressType? addressType)
    {
        if (databaseStoreService is null) throw new ArgumentNullException(nameof(databaseStoreService));
        // A null Guid? never equals Guid.Empty, so null passes these checks and only an explicit
        // empty ID is rejected.
        if (contactAddressId == Guid.Empty) throw new ArgumentOutOfRangeException(nameof(contactAddressId));
        if (contactId == Guid.Empty) throw new ArgumentOutOfRangeException(nameof(contactId));

        // Each WhereColumnValue call's result is assigned back to deleteService, so the filters
        // accumulate on the service that finally builds the command.
        var deleteService = databaseStoreService.GetDataManipulationService<ContactToContactAddressAssociation>();
        // The nullable value itself is passed as the filter value; HasValue has already ruled out
        // null.
        if (contactAddressId.HasValue) deleteService = deleteService.WhereColumnValue(ccaa => ccaa.ContactAddressId, contactAddressId);
        if (contactId.HasValue) deleteService = deleteService.WhereColumnValue(ccaa => ccaa.ContactId, contactId);
        // Only the contact-and-type overloads reach this filter, since the others pass a null
        // address type.
        if (addressType.HasValue) deleteService = deleteService.WhereColumnValue(ccaa => ccaa.AddressType, addressType);
        // The command is generated from the filters added so far. With a contact-and-address pair
        // it filters on both columns, and with an address alone it filters on ContactAddressId
        // only.
        var command = deleteService.GetDeleteCommand(databaseStoreService);

        return command;
    }
}
