/*
 * Updates one stored profile-to-access-permission association, matched by its profile ID and
 * access permission ID, in a synchronous and an asynchronous form. Each public method gets a
 * started database data store from the factory and builds an update command with the private
 * builder. It then executes the command and passes the affected row count to the checker, which
 * turns any count other than one into an exception. Both public methods share the builder and the
 * checker and differ only in how the command runs and in their log text.
 */
using System;
using System.Data;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.DataAccessLayer.Contracts.ProfileManagement.Services.AccessPermissionAssociations;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.ProfileManagement.Model;

namespace QuareVel.DataAccessLayer.Tsql.ProfileManagement.AccessPermissionAssociations;

internal class ProfileAccessPermissionAssociationChangeDataAccessService : IChangeProfileAccessPermissionAssociationDataAccessService
{
    private readonly ILogger _logger;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

    /// <summary>
    /// The log factory is used only to create the logger, so it is checked but not kept. A null for
    /// either argument fails at construction.
    /// </summary>
    public ProfileAccessPermissionAssociationChangeDataAccessService(ILogFactoryService logFactoryService,
        IProvideDataStoreFactoryService dataStoreFactoryService)
    {
        if (logFactoryService is null)
            throw new ArgumentNullException(nameof(logFactoryService));

        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    public void ChangeProfileAccessPermissionAssociation(ProfileAccessPermissionAssociation association)
    {
        if (association is null)
            throw new ArgumentNullException(nameof(association));

        // This call sits outside the try block, so failures while getting the data store propagate
        // without being logged here.
        var dataStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

        try
        {
            var updateProfileAccessPermissionAssociationCommand =
                GetUpdateProfileAccessPermissionAssociationCommand(dataStoreService, association);

            var recordsAffected = dataStoreService.GetDbCommandExecutionService()
               .ExecuteNonQuery(updateProfileAccessPermissionAssociationCommand);

            ThrowExceptionIfUpdateFailed(recordsAffected);
        }
        catch (Exception e) when (e.GetType() != typeof(DataStoreException) && e.GetType() != typeof(DataStoreConcurrencyException))
        {
            // The filter compares exact runtime types. DataStoreException and
            // DataStoreConcurrencyException pass through unlogged, and the zero-row case has
            // already been logged by the checker. Any other exception is logged once and rethrown
            // with its stack trace kept, including a subclass of those two or the
            // ArgumentOutOfRangeException from a negative count.
            _logger.Error(e, "Failure while storing ProfileAccessPermissionAssociation.");
            throw;
        }
    }

    public async Task ChangeProfileAccessPermissionAssociationAsync(ProfileAccessPermissionAssociation association,
        CancellationToken cancellationToken)
    {
        if (association is null)
            throw new ArgumentNullException(nameof(association));

        var dataStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

        try
        {
            var updateProfileAccessPermissionAssociationCommand =
                GetUpdateProfileAccessPermissionAssociationCommand(dataStoreService, association);

            // A cancellation exception raised through the token is not one of the two filtered
            // types, so the catch below logs it before rethrowing.
            var recordsAffected = await dataStoreService.GetDbCommandExecutionService()
               .ExecuteNonQueryAsync(updateProfileAccessPermissionAssociationCommand, cancellationToken);

            ThrowExceptionIfUpdateFailed(recordsAffected);
        }
        catch (Exception e) when (e.GetType() != typeof(DataStoreException) && e.GetType() != typeof(DataStoreConcurrencyException))
        {
            _logger.Error(e, "Failure while storing ProfileAccessPermissionAssociation async.");
            throw;
        }
    }

    /// <summary>
    /// Rows are selected by both the profile ID and the access permission ID, so the pair acts as
    /// the row key, and every column is written from the association. Because the where values come
    /// from the association itself, changing those two IDs targets a different row instead of
    /// altering this one.
    /// </summary>
    private static IDbCommand GetUpdateProfileAccessPermissionAssociationCommand(
        IProvideDatabaseDataStoreService databaseStoreService, ProfileAccessPermissionAssociation association)
    {
        if (databaseStoreService is null)
            throw new ArgumentNullException(nameof(databaseStoreService));

        if (association is null)
            throw new ArgumentNullException(nameof(association));

        var dataManipulationCommandService =
            databaseStoreService.GetDataManipulationService<ProfileAccessPermissionAssociation>();

        var updateCommand = dataManipulationCommandService.UseAllColumns()
           .WhereColumnValue(papa => papa.ProfileId, association.ProfileId)
           .WhereColumnValue(papa => papa.AccessPermissionId, association.AccessPermissionId)
           .GetUpdateCommand(databaseStoreService, association);

        return updateCommand;
    }

    /// <summary>
    /// Maps the row count to an outcome. For example, 1 returns normally, and 0 means no row held
    /// this key pair: it is logged here, then thrown as DataStoreException. A count of 2 means
    /// several rows matched and is thrown without logging. A negative count raises
    /// ArgumentOutOfRangeException, which the callers' filter then logs.
    /// </summary>
    private void ThrowExceptionIfUpdateFailed(int affectedRecords)
    {
        if (affectedRecords < 0)
            throw new ArgumentOutOfRangeException(nameof(affectedRecords));

        if (affectedRecords == 0)
        {
            var exception = new DataStoreException("The record that shall be updated doesn't exist.");
            // This is logged here because the callers' catch filters let DataStoreException
            // through without logging it.
            _logger.Error(exception);
            throw exception;
        }

        if (affectedRecords > 1)
            throw new DataStoreException("Multiple records have been updated instead of one record only!");
    }
}
