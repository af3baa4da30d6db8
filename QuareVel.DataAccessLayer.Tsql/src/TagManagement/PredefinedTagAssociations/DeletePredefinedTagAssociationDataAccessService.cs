/*
 * Deletes every association row whose TagEntityReferenceId equals a given reference id and leaves
 * the predefined tags themselves untouched. Both forms reject Guid.Empty before touching the
 * store. They then get a started patient-and-tests store, build a DELETE filtered on that one
 * column and run it as a non-query. Exceptions whose exact type is not DataStoreException are
 * logged and rethrown. A DataStoreException passes up without being logged here.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.DataAccessLayer.Contracts.TagManagement.Services.PredefinedTagAssociations;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.TagManagement.Model;

namespace QuareVel.DataAccessLayer.Tsql.TagManagement.PredefinedTagAssociations;

/// <summary>
/// <para>A data access service that deletes associations between predefined tags and reference ids.</para>
/// <para>The predefined tag itself should already exist in the system, thus this data access service should not delete it.</para>
/// </summary>
internal class DeletePredefinedTagAssociationDataAccessService : IDeletePredefinedTagAssociationDataAccessService
{
    private readonly ILogger _logger;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

    /// <summary>
    /// <para>Initializes a new instance of the <see cref="DeletePredefinedTagAssociationDataAccessService"/> class.</para>
    /// </summary>
    /// <param name="logFactoryService">
    /// <para>A service that provides logging capabilities.</para>
    /// </param>
    /// <param name="dataStoreFactoryService">
    /// <para>A service that provides data store instances.</para>
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// <para><paramref name="logFactoryService"/> is <see langword="null"/>.</para>
    /// <para>- or -</para>
    /// <para><paramref name="dataStoreFactoryService"/> is <see langword="null"/>.</para>
    /// </exception>
    public DeletePredefinedTagAssociationDataAccessService(
        ILogFactoryService logFactoryService,
        IProvideDataStoreFactoryService dataStoreFactoryService)
    {
        if (logFactoryService is null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    #region Implementation of IDeletePredefinedTagAssociationDataAccessService

    /// <inheritdoc />
    public void DeleteByReferenceId(Guid referenceId)
    {
        // Guid.Empty is refused before any store or command is created, so an unset id never
        // reaches the DELETE filter.
        if (referenceId == Guid.Empty)
        {
            throw new ArgumentOutOfRangeException(nameof(referenceId));
        }

        // Obtained outside the try block, so a failure here is neither filtered nor logged by this
        // method.
        var databaseDataStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(
            DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

        try
        {
            var dbCommand = GetDbDeleteCommand(databaseDataStoreService, referenceId);

            // The affected-row count is not inspected, so a reference id with no associations
            // deletes nothing and still completes normally.
            databaseDataStoreService.GetDbCommandExecutionService().ExecuteNonQuery(dbCommand);
        }
        catch (Exception e) when (e.GetType() != typeof(DataStoreException))
        {
            // The filter compares exact runtime types, so an exception of a type derived from
            // DataStoreException does not match typeof(DataStoreException) and is still logged.
            _logger.Error(
                e,
                $"Failure while deleting predefined tag association tag for reference ID \"{referenceId}\" (sync).");
            throw;
        }
    }

    /// <inheritdoc />
    public async Task DeleteByReferenceIdAsync(Guid referenceId, CancellationToken cancellationToken)
    {
        // Same precondition as the synchronous form: an empty reference id raises
        // ArgumentOutOfRangeException before any database work.
        if (referenceId == Guid.Empty)
        {
            throw new ArgumentOutOfRangeException(nameof(referenceId));
        }

        var databaseDataStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(
            DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

        try
        {
            var dbCommand = GetDbDeleteCommand(databaseDataStoreService, referenceId);

            await databaseDataStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(dbCommand, cancellationToken);
        }
        catch (Exception e) when (e.GetType() != typeof(DataStoreException))
        {
            // Logged only for exceptions not exactly of type DataStoreException, matching the
            // synchronous method; the message ends in "(async)" to tell the two apart.
            _logger.Error(
                e,
                $"Failure while deleting predefined tag association tag for reference ID \"{referenceId}\" (async).");
            throw;
        }
    }

    #endregion

    /// <summary>
    /// Builds a DELETE against the association entity's table with a single equality condition on
    /// the TagEntityReferenceId column, bound to the given reference id.
    /// </summary>
    private static System.Data.IDbCommand GetDbDeleteCommand(IProvideDatabaseDataStoreService databaseStoreService, Guid referenceId)
    {
        if (databaseStoreService is null)
        {
            throw new ArgumentNullException(nameof(databaseStoreService));
        }

        var dataManipulationService = databaseStoreService.GetDataManipulationService<PredefinedTagAssociation>();
        var deleteCommand = dataManipulationService.WhereColumnValue(tag => tag.TagEntityReferenceId, referenceId).GetDeleteCommand(databaseStoreService);

        return deleteCommand;
    }
}
