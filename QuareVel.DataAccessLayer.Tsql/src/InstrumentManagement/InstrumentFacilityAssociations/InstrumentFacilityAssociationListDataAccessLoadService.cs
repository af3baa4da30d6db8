/*
 * Loads instrument-to-facility associations from the configurations data store, filtered either by
 * instrument IDs or by facility IDs, in sync and async form. Each public method copies its input
 * into an array, pairs it with an empty array for the other filter and rejects the call when both
 * are empty. It then passes both arrays to one command builder, which turns every ID into its own
 * named parameter. The builder writes a SELECT whose WHERE clause holds one IN list for each
 * non-empty filter, joined by AND. DbExceptions are wrapped in DataStoreException, other
 * exceptions are logged and rethrown, and load time is logged at debug level.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Linq;
using System.Text;

using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.Entities;
using QuareVel.DataAccessLayer.Contracts.InstrumentManagement.Services.InstrumentFacilityAssociations;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.InstrumentManagement.Model;
using QuareVel.Logger.Contracts.Services;


namespace QuareVel.DataAccessLayer.Tsql.InstrumentManagement.InstrumentFacilityAssociations;


internal class InstrumentFacilityAssociationListDataAccessLoadService :
        ILoadInstrumentFacilityAssociationListDataAccessService
{
    #region member variables
    private readonly ILogger _logger;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    #endregion

    #region constructors

    /// <summary>
    /// Both dependencies are required; the logger is created once from the factory under the shared
    /// logger name.
    /// </summary>
    public InstrumentFacilityAssociationListDataAccessLoadService(ILogFactoryService logFactoryService,
                                                       IProvideDataStoreFactoryService dataStoreFactoryService)
    {
        _ = logFactoryService ?? throw new ArgumentNullException(nameof(logFactoryService));
        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));

        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    #endregion
    #region interface methods

    public IEnumerable<InstrumentFacilityAssociation> LoadInstrumentFacilityAssociationsByInstrumentIds(IEnumerable<Guid> instrumentIds)
    {
        _ = instrumentIds ?? throw new ArgumentNullException(nameof(instrumentIds));
        // The input is enumerated once into an array, which both the emptiness check and the
        // command builder reuse, so a lazy sequence is not evaluated twice.
        var instrumentIdsToLoadArray = instrumentIds.ToArray();
        // This method filters by instrument only, so the facility filter is empty and the builder
        // writes no facility condition.
        var facilityIdsToLoadArray = Array.Empty<Guid>();
        // Because the facility array is empty, this requires at least one instrument ID; an empty
        // input throws ArgumentOutOfRangeException with no parameter name. The check also keeps
        // the builder from getting two empty lists, which would leave nothing after its WHERE
        // keyword.
        if (!instrumentIdsToLoadArray.Any() && !facilityIdsToLoadArray.Any())
        {
            throw new ArgumentOutOfRangeException();
        }
        // Associations come from the configurations store, whereas the free-text comment services
        // use the patient-and-tests store.
        var databaseStoreService = _dataStoreFactoryService
                                        .GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

        try
        {
            // The stopwatch spans both command building and loading, and its elapsed milliseconds
            // are logged only when the load succeeds.
            var stopWatch = new Stopwatch();
            stopWatch.Start();

            var loadCommand = GetLoadAssociationsCommand(databaseStoreService, instrumentIdsToLoadArray, facilityIdsToLoadArray);

            IProvideEntitiesService<InstrumentFacilityAssociation> entitiesProvideService = databaseStoreService.GetEntitiesProviderService<InstrumentFacilityAssociation>();

            var instrumentFacilityAssociations = entitiesProvideService.Get(loadCommand);

            stopWatch.Stop();
            _logger.Debug($"Loaded instrument facilities associations by instrument IDs in {stopWatch.ElapsedMilliseconds:N0} ms (sync).");

            return instrumentFacilityAssociations;
        }
        catch (DbException exc)
        {
            _logger.Error(exc, "Failure while loading instrument facility associations by instrument IDs (sync).");
            // A DbException is logged and wrapped in a DataStoreException that keeps it as the
            // inner exception, so callers can catch one store-level type for database failures.
            throw new DataStoreException("Failure while loading instrument facility associations by instrument IDs.", exc);
        }
        catch (Exception exc)
        {
            _logger.Error(exc, "Failure while loading instrument facility associations by instrument IDs (sync).");
            // Any other exception is logged and rethrown unchanged.
            throw;
        }
    }

    /// <summary>
    /// Async form of the instrument-ID load: same validation, store and command, with the load
    /// awaited under the caller's cancellation token.
    /// </summary>
    public async Task<IEnumerable<InstrumentFacilityAssociation>> LoadInstrumentFacilityAssociationsByInstrumentIdsAsync(
        IEnumerable<Guid> instrumentIds, CancellationToken cancellationToken)
    {
        _ = instrumentIds ?? throw new ArgumentNullException(nameof(instrumentIds));
        var instrumentIdsToLoadArray = instrumentIds.ToArray();
        var facilityIdsToLoadArray = Array.Empty<Guid>();
        if (!instrumentIdsToLoadArray.Any() && !facilityIdsToLoadArray.Any())
        {
            throw new ArgumentOutOfRangeException();
        }

        var databaseStoreService = _dataStoreFactoryService
                                        .GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

        try
        {
            var stopWatch = new Stopwatch();
            stopWatch.Start();

            var loadCommand = GetLoadAssociationsCommand(databaseStoreService, instrumentIdsToLoadArray, facilityIdsToLoadArray);
            IProvideEntitiesService<InstrumentFacilityAssociation> entitiesProvideService = databaseStoreService.GetEntitiesProviderService<InstrumentFacilityAssociation>();

            IEnumerable<InstrumentFacilityAssociation> instrumentFacilityAssociations =
                            await entitiesProvideService.GetAsync(loadCommand, cancellationToken);

            stopWatch.Stop();
            _logger.Debug($"Loaded instrument facilities associations by instrument IDs in {stopWatch.ElapsedMilliseconds:N0} ms (async).");

            return instrumentFacilityAssociations;
        }
        catch (DbException exc)
        {
            _logger.Error(exc, "Failure while loading instrument facility associations by instrument IDs (async).");
            throw new DataStoreException("Failure while loading instrument facility associations by instrument IDs.", exc);
        }
        catch (Exception exc)
        {
            _logger.Error(exc, "Failure while loading instrument facility associations by instrument IDs (async).");
            throw;
        }
    }

    /// <summary>
    /// Mirror of the instrument-ID load with the roles swapped: the instrument filter is empty and
    /// the facility IDs drive the query.
    /// </summary>
    public IEnumerable<InstrumentFacilityAssociation> LoadInstrumentFacilityAssociationsByFacilityIds(IEnumerable<Guid> facilityIds)
    {
        _ = facilityIds ?? throw new ArgumentNullException(nameof(facilityIds));
        var instrumentIdsToLoadArray = Array.Empty<Guid>();
        var facilityIdsToLoadArray = facilityIds.ToArray();
        // With the instrument array empty, an empty facility list is what triggers this exception.
        if (!instrumentIdsToLoadArray.Any() && !facilityIdsToLoadArray.Any())
        {
            throw new ArgumentOutOfRangeException();
        }
        var databaseStoreService = _dataStoreFactoryService
                                        .GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

        try
        {
            var stopWatch = new Stopwatch();
            stopWatch.Start();

            var loadCommand = GetLoadAssociationsCommand(databaseStoreService, instrumentIdsToLoadArray, facilityIdsToLoadArray);
            IProvideEntitiesService<InstrumentFacilityAssociation> entitiesProvideService = databaseStoreService.GetEntitiesProviderService<InstrumentFacilityAssociation>();

            var instrumentFacilityAssociations = entitiesProvideService.Get(loadCommand);

            stopWatch.Stop();
            _logger.Debug($"Loaded instrument facilities associations in {stopWatch.ElapsedMilliseconds:N0} ms (sync).");

            return instrumentFacilityAssociations;
        }
        catch (DbException exc)
        {
            _logger.Error(exc, "Failure while loading instrument facility associations by facility IDs (sync).");
            throw new DataStoreException("Failure while loading instrument facility associations by facility IDs.", exc);
        }
        catch (Exception exc)
        {
            _logger.Error(exc, "Failure while loading instrument facility associations by facility IDs (sync).");
            throw;
        }
    }

    /// <summary>
    /// Async form of the facility-ID load; validation, timing and error handling match the sync
    /// version.
    /// </summary>
    public async Task<IEnumerable<InstrumentFacilityAssociation>> LoadInstrumentFacilityAssociationsByFacilityIdsAsync(
        IEnumerable<Guid> facilityIds, CancellationToken cancellationToken)
    {
        _ = facilityIds ?? throw new ArgumentNullException(nameof(facilityIds));
        var instrumentIdsToLoadArray = Array.Empty<Guid>();
        var facilityIdsToLoadArray = facilityIds.ToArray();

        if (!instrumentIdsToLoadArray.Any() && !facilityIdsToLoadArray.Any())
        {
            throw new ArgumentOutOfRangeException();
        }

        var databaseStoreService = _dataStoreFactoryService
                                        .GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

        try
        {
            var stopWatch = new Stopwatch();
            stopWatch.Start();

            var loadCommand = GetLoadAssociationsCommand(databaseStoreService, instrumentIdsToLoadArray, facilityIdsToLoadArray);
            IProvideEntitiesService<InstrumentFacilityAssociation> entitiesProvideService = databaseStoreService.GetEntitiesProviderService<InstrumentFacilityAssociation>();

            var instrumentFacilityAssociations = await entitiesProvideService.GetAsync(loadCommand, cancellationToken);

            stopWatch.Stop();
            _logger.Debug($"Loaded instrument facilities associations in {stopWatch.ElapsedMilliseconds:N0} ms (async).");

            return instrumentFacilityAssociations;
        }
        catch (DbException exc)
        {
            _logger.Error(exc, "Failure while loading instrument facility associations by facility IDs (async).");
            throw new DataStoreException("Failure while loading instrument facility associations by facility IDs.", exc);
        }
        catch (Exception exc)
        {
            _logger.Error(exc, "Failure while loading instrument facility associations by facility IDs (async).");
            throw;
        }
    }

    #endregion

    #region helpers

    private IDbCommand GetLoadAssociationsCommand(
        IProvideDatabaseDataStoreService dataStoreService,
        IEnumerable<Guid> instrumentIds,
        IEnumerable<Guid> facilityIds)
    {
        //<------------------------- PARAMETERS

        var dbParameters = new List<IDbDataParameter>();

        //----------------------------------------  INSTRUMENT IDS

        var instrumentIdsArray = instrumentIds as Guid[] ?? instrumentIds?.ToArray() ?? [];
        // Kept apart from dbParameters so that the instrument IN list can be written from these
        // alone, while dbParameters gathers every parameter for the command.
        var instrumentIdDbParameters = new List<IDbDataParameter>();
        if (instrumentIdsArray.Any())
        {
            var instrumentIdIteration = 0;
            foreach (var instrumentId in instrumentIdsArray)
            {
                // The name is built with nameof, so it reads @InstrumentId plus a running index:
                // the first ID gets @InstrumentId0, the second @InstrumentId1. The index keeps
                // names unique, and duplicate GUIDs still get separate parameters.
                var instrumentIdParameterName = $"@{nameof(InstrumentFacilityAssociation.Instrument)}{nameof(InstrumentFacilityAssociation.Instrument.Id)}{instrumentIdIteration++}";
                // Each ID is bound as a uniqueidentifier input parameter rather than written into
                // the SQL text.
                var instrumentIdParameterInstrumentId = dataStoreService.GetDbCommandParameterService().Create(instrumentIdParameterName,
                                                                                                instrumentId,
                                                                                                false,
                                                                                                PATH.Database.Contracts.Model.Schema.Column.DatabaseColumnType.UniqueIdentifier,
                                                                                                null,
                                                                                                ParameterDirection.Input);
                instrumentIdDbParameters.Add(instrumentIdParameterInstrumentId);
                dbParameters.Add(instrumentIdParameterInstrumentId);
            }
        }

        // An array argument is reused as is, any other sequence is copied, and null becomes an
        // empty array; the instrument list above follows the same rule.
        var facilityIdsArray = facilityIds as Guid[] ?? facilityIds?.ToArray() ?? [];
        var facilityIdDbParameters = new List<IDbDataParameter>();
        if (facilityIdsArray.Any())
        {
            var facilityIdIteration = 0;
            foreach (var facilityId in facilityIdsArray)
            {
                // Facility parameters are named @FacilityId0, @FacilityId1 and so on. Their prefix
                // differs from the instrument one, so both lists can share one command without
                // name clashes.
                var facilityIdParameterName = $"@{nameof(InstrumentFacilityAssociation.Facility)}{nameof(InstrumentFacilityAssociation.Facility.Id)}{facilityIdIteration++}";
                var facilityIdParameterInstrumentId = dataStoreService.GetDbCommandParameterService().Create(facilityIdParameterName,
                                                                                                facilityId,
                                                                                                false,
                                                                                                PATH.Database.Contracts.Model.Schema.Column.DatabaseColumnType.UniqueIdentifier,
                                                                                                null,
                                                                                                ParameterDirection.Input);
                facilityIdDbParameters.Add(facilityIdParameterInstrumentId);
                dbParameters.Add(facilityIdParameterInstrumentId);
            }
        }

        //----------------------------------------  COMMAND

        var sqlQuery = new StringBuilder();
        // Only the two ID columns are selected.
        sqlQuery.Append("SELECT");
        sqlQuery.Append(" IFA.InstrumentId");
        sqlQuery.Append(",IFA.FacilityId");

        sqlQuery.Append(" FROM [InstrumentFacilityAssociation] as IFA");

        // Starts empty so that the first condition written has no leading operator. After the
        // instrument condition it becomes AND, so a facility condition would narrow the result to
        // rows matching both lists.
        var conditionOperator = string.Empty;
        const string allConditionsOperator = " AND ";

        // WHERE is appended in every case, which is why callers must supply at least one non-empty
        // ID list.
        sqlQuery.Append(" WHERE ");
       
        if (instrumentIdDbParameters.Any())
        {
            sqlQuery.Append($" {conditionOperator} IFA.InstrumentId in (");
            // Separator state is empty before the first parameter and the comma separator
            // afterwards, so commas appear only between names.
            var parametersIteration = string.Empty;
            const string parametersSeparator = " , ";

            foreach (var parameter in instrumentIdDbParameters)
            {
                if (parameter != null)
                {
                    sqlQuery.Append($" {parametersIteration}{parameter.ParameterName}");

                    parametersIteration = parametersSeparator;
                }
            }

            sqlQuery.Append(")");

            // Set only after the instrument IN list is written; the facility block reads it as its
            // leading operator.
            conditionOperator = allConditionsOperator;
        }

        // The public methods each pass one empty list, so only one of these two blocks runs for
        // any of their queries.
        if (facilityIdDbParameters.Any())
        {
            sqlQuery.Append($" {conditionOperator} IFA.FacilityId in (");
            var parametersIteration = string.Empty;
            const string parametersSeparator = " , ";

            foreach (var parameter in facilityIdDbParameters)
            {
                if (parameter != null)
                {
                    sqlQuery.Append($" {parametersIteration}{parameter.ParameterName}");

                    parametersIteration = parametersSeparator;
                }
            }

            sqlQuery.Append(")");
        }

        string queryString = sqlQuery.ToString();

        // The command is created on the store's current connection and transaction and carries
        // every parameter from both lists, instrument parameters first.
        var command = dataStoreService.GetDbCommandCreationService().Create(queryString,
                                                                            CommandType.Text,
                                                                            dataStoreService.GetDbConnection(),
                                                                            dataStoreService.GetDbTransaction(),
                                                                            dbParameters.ToArray());


        return command;
    }


    #endregion
}
