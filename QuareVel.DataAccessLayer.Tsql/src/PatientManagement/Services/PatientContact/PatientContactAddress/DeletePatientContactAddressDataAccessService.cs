/*
 * Deletes one contact address row by its ID, in synchronous and asynchronous forms, through the
 * data store registered under DataStorePatientAndTests. Both public methods check the ID, start
 * the store, build a delete command filtered on the Id column in GetDeleteContactAddressCommand,
 * run it, and require exactly one affected row. Failures other than a DataStoreException are
 * logged before being rethrown.
 */
using System;
using System.Data;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.PatientContact.PatientContactAddress;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement.Model;

namespace QuareVel.DataAccessLayer.Tsql.PatientManagement.Services.PatientContact.PatientContactAddress;

internal class DeletePatientContactAddressDataAccessService : IDeletePatientContactAddressDataAccessService
{
    private readonly ILogger _logger;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

    public DeletePatientContactAddressDataAccessService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService)
    {
        // The log factory is needed only to create the logger, so it is checked but not stored.
        if (logFactoryService is null) throw new ArgumentNullException(nameof(logFactoryService));
        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));

        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    public void DeletePatientContactAddress(Guid contactAddressId)
    {
        // Guid.Empty is rejected before the data store is started, so no store work happens for
        // it.
        if (contactAddressId == Guid.Empty) throw new ArgumentOutOfRangeException(nameof(contactAddressId));
        // The store is started outside the try block, so a failure here propagates without the log
        // entry below.
        var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

        try
        {
            var command = GetDeleteContactAddressCommand(databaseStoreService, contactAddressId);
            var rows = databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(command);
            // Zero affected rows (ID not found) and more than one row both count as failure; the
            // DataStoreException thrown here is passed over by the catch filter, so it propagates
            // without being logged.
            if (rows != 1) throw new DataStoreException("Contact address could not be deleted");
        }
        catch (Exception ex) when (ex.GetType() != typeof(DataStoreException))
        {
            // The filter compares exact types, so every other exception, including any subclass of
            // DataStoreException, is logged and then rethrown with its stack trace intact.
            _logger.Error(ex, $"Failure while deleting contact address with contact address ID \"{contactAddressId}\".");
            throw;
        }
    }

    public async Task DeletePatientContactAddressAsync(Guid contactAddressId, CancellationToken cancellationToken)
    {
        if (contactAddressId == Guid.Empty) throw new ArgumentOutOfRangeException(nameof(contactAddressId));
        var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

        try
        {
            var command = GetDeleteContactAddressCommand(databaseStoreService, contactAddressId);
            // If the token cancels the call by throwing, that exception is not a
            // DataStoreException and is logged below like any other.
            var rows = await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(command, cancellationToken);
            if (rows != 1) throw new DataStoreException("Contact address could not be deleted");
        }
        catch (Exception ex) when (ex.GetType() != typeof(DataStoreException))
        {
            _logger.Error(ex, $"Failure while deleting contact address with contact address ID \"{contactAddressId}\" (async).");
            throw;
        }
    }

    /// <summary>
    /// Used by both delete methods; the returned command deletes only rows whose Id column equals
    /// the given ID.
    /// </summary>
    private static IDbCommand GetDeleteContactAddressCommand(IProvideDatabaseDataStoreService databaseStoreService, Guid contactAddressId)
    {
        if (databaseStoreService is null) throw new ArgumentNullException(nameof(databaseStoreService));
        if (contactAddressId == Guid.Empty) throw new ArgumentOutOfRangeException(nameof(contactAddressId));

        var deleteService = databaseStoreService.GetDataManipulationService<ContactAddress>();
        // WhereColumnValue returns the service to continue with, so its result is assigned back
        // rather than discarded.
        deleteService = deleteService.WhereColumnValue(ca => ca.Id, contactAddressId);
        var command = deleteService.GetDeleteCommand(databaseStoreService);

        return command;
    }
}
