/*
 * Reads predefined tags from the configurations data store, which is separate from the
 * patient-and-tests store used for associations. All four public methods get a started store and
 * build a SELECT over all mapped columns through GetLoadPredefinedTagCommand. They then run it
 * through the entity provider. The id overloads add an Id filter and return the first row, or null
 * when none matches; the other overloads return every tag. Any failure is logged with a
 * method-specific message and rethrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.Entities;
using QuareVel.DataAccessLayer.Contracts.TagManagement.Services.PredefinedTags;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.TagManagement.Model;

namespace QuareVel.DataAccessLayer.Tsql.TagManagement.PredefinedTags;

/// <summary>
/// <para>A data access service that loads <see cref="PredefinedTag"/> instances.</para>
/// </summary>
internal class LoadPredefinedTagsDataAccessService : ILoadPredefinedTagDataAccessService
{
    private readonly ILogger _logger;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

    /// <summary>
    /// <para>Initializes a new instance of the <see cref="LoadPredefinedTagsDataAccessService"/> class.</para>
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
    public LoadPredefinedTagsDataAccessService(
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

    #region Implementation of ILoadPredefinedTagDataAccessService

    /// <inheritdoc />
    public IEnumerable<PredefinedTag> Load()
    {
        // Uses DataStoreConfigurations, unlike the association services in this namespace.
        var databaseDataStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(
            DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

        try
        {
            var loadPredefinedTagCommand = GetLoadPredefinedTagCommand(databaseDataStoreService);
            var entityProvider = databaseDataStoreService.GetEntitiesProviderService<PredefinedTag>();
            // The provider's result is returned without being copied into a list here.
            var loadedPredefinedTags = entityProvider.Get(loadPredefinedTagCommand);

            // Returned from inside the try block, so only exceptions raised while building and
            // starting the query are logged here.
            return loadedPredefinedTags;
        }
        catch (Exception e)
        {
            _logger.Error(e, "Failure while loading tags.");
            throw;
        }
    }

    /// <inheritdoc />
    public async Task<IEnumerable<PredefinedTag>> LoadAsync(CancellationToken cancellationToken)
    {
        var databaseDataStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(
            DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

        try
        {
            var loadPredefinedTagCommand = GetLoadPredefinedTagCommand(databaseDataStoreService);
            var entityProvider = databaseDataStoreService.GetEntitiesProviderService<PredefinedTag>();
            // Awaited inside the try block, so an exception from the asynchronous query is logged
            // before it propagates.
            var loadedPredefinedTags = await entityProvider.GetAsync(loadPredefinedTagCommand, cancellationToken);

            return loadedPredefinedTags;
        }
        catch (Exception e)
        {
            _logger.Error(e, "Failure while loading tags (async).");
            throw;
        }
    }

    /// <inheritdoc />
    public PredefinedTag? Load(Guid id)
    {
        var databaseDataStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(
            DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

        try
        {
            var loadPredefinedTagCommand = GetLoadPredefinedTagCommand(databaseDataStoreService, id);
            var entityProvider = databaseDataStoreService.GetEntitiesProviderService<PredefinedTag>();
            // FirstOrDefault gives null when no tag has this id; any further rows are ignored.
            var loadedPredefinedTag = entityProvider.Get(loadPredefinedTagCommand).FirstOrDefault();

            return loadedPredefinedTag;
        }
        catch (Exception e)
        {
            _logger.Error(e, $"Failure while loading tag with ID {id}.");
            throw;
        }
    }

    /// <inheritdoc />
    public async Task<PredefinedTag?> LoadAsync(Guid id, CancellationToken cancellationToken)
    {
        var databaseDataStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(
            DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

        try
        {
            var loadPredefinedTagCommand = GetLoadPredefinedTagCommand(databaseDataStoreService, id);
            var entityProvider = databaseDataStoreService.GetEntitiesProviderService<PredefinedTag>();

            var loadedPredefinedTags = await entityProvider.GetAsync(loadPredefinedTagCommand, cancellationToken);
            // Null when the query returns no rows, matching the synchronous overload.
            var loadedPredefinedTag = loadedPredefinedTags.FirstOrDefault();

            return loadedPredefinedTag;
        }
        catch (Exception e)
        {
            _logger.Error(e, $"Failure while loading tag with ID {id} (async).");
            throw;
        }
    }

    #endregion

    /// <summary>
    /// Passing null selects every tag, while a value adds an Id filter. Comparing a null Guid? with
    /// Guid.Empty is false, so the all-tags call passes the check below and only an explicit empty
    /// id is rejected.
    /// </summary>
    private IDbCommand GetLoadPredefinedTagCommand(IProvideDatabaseDataStoreService databaseStoreService, Guid? predefinedTagId = null)
    {
        if (databaseStoreService is null)
        {
            throw new ArgumentNullException(nameof(databaseStoreService));
        }

        if (predefinedTagId == Guid.Empty)
        {
            throw new ArgumentOutOfRangeException(nameof(predefinedTagId));
        }

        var dataManipulationService = databaseStoreService.GetDataManipulationService<PredefinedTag>().UseAllColumns();

        if (predefinedTagId is not null)
        {
            // The cast gives the lambda the Expression<Func<PredefinedTag, object>> type, so the
            // Guid Id is boxed to object inside the expression.
            dataManipulationService.WhereColumnValue((Expression<Func<PredefinedTag, object>>)(pdt => pdt.Id), predefinedTagId);
        }

        // The command is built with all columns, plus the Id condition when an id was given.
        var loadPredefinedTagCommand = dataManipulationService.GetSelectCommand(databaseStoreService);

        return loadPredefinedTagCommand;
    }
}
