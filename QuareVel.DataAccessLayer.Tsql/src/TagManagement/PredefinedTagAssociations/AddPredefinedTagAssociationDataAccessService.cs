/*
 * Inserts one predefined-tag association row into the patient-and-tests data store. The
 * synchronous and asynchronous methods share the same steps. Each call gets a started database
 * data store from the factory and returns quietly when the association's Id is empty. Otherwise it
 * stamps Created (only when unset) and Modified from the injected clock, builds an insert command
 * over all mapped columns and executes it as a non-query. A failure inside that sequence is logged
 * with the reference and tag ids and rethrown with `throw;`, so callers receive the original
 * exception and stack trace.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.DataAccessLayer.Contracts.TagManagement.Services.PredefinedTagAssociations;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.TagManagement.Model;

namespace QuareVel.DataAccessLayer.Tsql.TagManagement.PredefinedTagAssociations;

/// <summary>
/// <para>A data access service that adds associations between predefined tags and reference ids.</para>
/// <para>The predefined tag itself should already exist in the system.</para>
/// </summary>
internal class AddPredefinedTagAssociationDataAccessService : IAddPredefinedTagAssociationDataAccessService
{
    /// <summary>
    /// Created under the shared logger name and written to only when an add fails.
    /// </summary>
    private readonly ILogger _logger;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    /// <summary>
    /// The only source of the Created and Modified timestamps written by both add methods.
    /// </summary>
    private readonly IProvideDateTimeInformation _dateTimeInformationService;

    /// <summary>
    /// <para>Initializes a new instance of the <see cref="AddPredefinedTagAssociationDataAccessService"/> class.</para>
    /// </summary>
    /// <param name="logFactoryService">
    /// <para>A service that provides logging capabilities.</para>
    /// </param>
    /// <param name="dataStoreFactoryService">
    /// <para>A service that provides data store instances.</para>
    /// </param>
    /// <param name="dateTimeInformationService">
    /// <para>A service that provides date and time information.</para>
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// <para><paramref name="logFactoryService"/> is <see langword="null"/>.</para>
    /// <para>- or -</para>
    /// <para><paramref name="dataStoreFactoryService"/> is <see langword="null"/>.</para>
    /// <para>- or -</para>
    /// <para><paramref name="dateTimeInformationService"/> is <see langword="null"/>.</para>
    /// </exception>
    public AddPredefinedTagAssociationDataAccessService(
        ILogFactoryService logFactoryService,
        IProvideDataStoreFactoryService dataStoreFactoryService,
        IProvideDateTimeInformation dateTimeInformationService)
    {
        // The log factory is checked on its own because it is not stored; it is used once below to
        // create the logger.
        if (logFactoryService is null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _dateTimeInformationService = dateTimeInformationService ?? throw new ArgumentNullException(nameof(dateTimeInformationService));
        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    #region Implementation of IAddPredefinedTagAssociationDataAccessService

    /// <inheritdoc />
    public void Add(PredefinedTagAssociation predefinedTagAssociation)
    {
        // The store is obtained before the try block, so a failure to get it is not logged by this
        // method and reaches the caller directly.
        var databaseDataStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(
            DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

        try
        {
            // An association with an empty Id is not written and no exception is raised; the call
            // simply ends.
            if (predefinedTagAssociation.Id == Guid.Empty)
            {
                return;
            }

            // DateTime.MinValue is the default of an unset DateTime, so only that value is
            // replaced. A Created of 2020-01-01 is kept as is, while MinValue becomes the clock's
            // current time.
            predefinedTagAssociation.Created = predefinedTagAssociation.Created != DateTime.MinValue
                ? predefinedTagAssociation.Created
                : _dateTimeInformationService.Now;

            // Modified is overwritten on every call, including when Created was kept. The caller's
            // object is changed in place, so it holds both stamps after the call.
            predefinedTagAssociation.Modified = _dateTimeInformationService.Now;

            // arrange
            var dbCommand = GetDbCommand(databaseDataStoreService, predefinedTagAssociation);

            // act
            databaseDataStoreService.GetDbCommandExecutionService().ExecuteNonQuery(dbCommand);
        }
        catch (Exception e)
        {
            _logger.Error(
                e,
                $"Failure while adding association from source {predefinedTagAssociation.TagEntityReferenceId} to predefined tag ID \"{predefinedTagAssociation.PredefinedTagId}\" (sync).");
            // Rethrown with `throw;` so the original exception type and stack trace reach the
            // caller after logging.
            throw;
        }
    }

    /// <inheritdoc />
    public async Task AddAsync(PredefinedTagAssociation predefinedTagAssociation, CancellationToken cancellationToken)
    {
        var databaseDataStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(
            DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

        try
        {
            if (predefinedTagAssociation.Id == Guid.Empty)
            {
                return;
            }

            // Same Created rule as the synchronous path: a non-MinValue value is kept, and
            // MinValue is replaced with the current time.
            predefinedTagAssociation.Created = predefinedTagAssociation.Created != DateTime.MinValue
                ? predefinedTagAssociation.Created
                : _dateTimeInformationService.Now;

            // Modified is set to the current time on every call, whatever Created holds.
            predefinedTagAssociation.Modified = _dateTimeInformationService.Now;

            // arrange
            var dbCommand = GetDbCommand(databaseDataStoreService, predefinedTagAssociation);

            // act
            await databaseDataStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(dbCommand, cancellationToken);
        }
        catch (Exception e)
        {
            _logger.Error(
                e,
                $"Failure while adding association from source {predefinedTagAssociation.TagEntityReferenceId} to predefined tag ID \"{predefinedTagAssociation.PredefinedTagId}\" (async).");
            throw;
        }
    }

    #endregion

    /// <summary>
    /// Shared by both add methods. It asks the store for the entity's data manipulation service and
    /// builds an INSERT that covers every mapped column of the association. The returned command is
    /// executed by the caller.
    /// </summary>
    private static System.Data.IDbCommand GetDbCommand(
        IProvideDatabaseDataStoreService databaseStoreService,
        PredefinedTagAssociation association)
    {
        if (databaseStoreService is null)
        {
            throw new ArgumentNullException(nameof(databaseStoreService));
        }

        if (association is null)
        {
            throw new ArgumentNullException(nameof(association));
        }

        var dataManipulationService = databaseStoreService.GetDataManipulationService<PredefinedTagAssociation>();
        var insertCommand = dataManipulationService
            .UseAllColumns()
            .GetInsertCommand(databaseStoreService, association);

        return insertCommand;
    }
}
