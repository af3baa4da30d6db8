/*
 * Loads instruments, optionally narrowed by a filter, and pairs each one with its user
 * associations, its facility associations and the shared algo common settings. The sync and async
 * paths work the same way. Each starts a data store session from the factory and reads the
 * instruments. It then fetches each association list in a single call using the collected
 * instrument ids, builds the results in CreateInstrumentDtoList, and commits. A DataStoreException
 * is logged, rolled back and returned as a failed result carrying DataStoreLoadFailure. Any other
 * exception is logged, rolled back and rethrown.
 */
using QuareVel.Dto;
using QuareVel.Dto.InstrumentManagement;
using QuareVel.InstrumentManagement.Contracts.Services;
using QuareVel.InstrumentManagement.Model;
using QuareVel.DataAccessLayer.Contracts.InstrumentManagement.Services;
using QuareVel.DataAccessLayer.Contracts.InstrumentManagement.Services.InstrumentFacilityAssociations;
using QuareVel.DataAccessLayer.Contracts.InstrumentManagement.Services.InstrumentUserAssociations;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.InstrumentManagement.Model.Platform.Algo;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.InstrumentManagement.Services
{
    /// <summary>
    /// <see cref="ILoadInstrumentListService"/>
    /// </summary>
    [ExcludeFromCodeCoverage] // proxy service usage only (net48 has no Justification property)
    class LoadAllInstrumentService : ILoadInstrumentListService
    {
        /// <summary>
        /// Reference to the logger.
        /// </summary>
        private readonly ILogger _logger;

        /// <summary>
        /// Reference to the database store service.
        /// </summary>
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

        /// <summary>
        /// Reference to the instrument data access service.
        /// </summary>
        private readonly ILoadInstrumentListDataAccessService _loadInstrumentDataAccessService;

        /// <summary>
        /// Reference to the instrument facility association data access service.
        /// </summary>
        private readonly ILoadInstrumentFacilityAssociationListDataAccessService _loadInstrumentFacilityAssociationDataAccessService;

        /// <summary>
        /// Reference to the instrument user association data access service.
        /// </summary>
        private readonly ILoadInstrumentUserAssociationListDataAccessService _loadInstrumentUserAssociationDataAccessService;

        /// <summary>
        /// Reference to the algo common settings load service.
        /// </summary>
        private readonly ILoadConfigurationService<AlgoCommonSettings> _algoCommonSettingsLoadService;

        /// <summary>
        /// Creates a new instance of <see cref="LoadAllInstrumentService"/>
        /// </summary>
        /// <param name="logFactoryService">
        /// Log factory service.
        /// </param>
        /// <param name="dataStoreFactoryService">
        /// Reference to the database store factory service.
        /// </param>
        /// <param name="loadInstrumentDataAccessService">
        /// Load instrument data access service.
        /// </param>
        /// <param name="loadInstrumentFacilityAssociationDataAccessService">
        /// Load instrument facility association data access service.
        /// </param>
        /// <param name="loadInstrumentUserAssociationDataAccessService">
        /// Load instrument user association data access service.
        /// </param>
        /// <param name="algoCommonSettingsLoadService">
        /// Algo common settings load service.
        /// </param>
        public LoadAllInstrumentService(
            ILogFactoryService logFactoryService,
            IProvideDataStoreFactoryService dataStoreFactoryService,
            ILoadInstrumentListDataAccessService loadInstrumentDataAccessService,
            ILoadInstrumentFacilityAssociationListDataAccessService loadInstrumentFacilityAssociationDataAccessService,
            ILoadInstrumentUserAssociationListDataAccessService loadInstrumentUserAssociationDataAccessService,
            ILoadConfigurationService<AlgoCommonSettings> algoCommonSettingsLoadService)
        {
            // The log factory is only used to build the logger at the end, so it is checked up
            // front; the other dependencies are checked as they are assigned. Any null argument
            // throws ArgumentNullException and no instance is created.
            if (logFactoryService is null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }
            this._dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            this._loadInstrumentDataAccessService = loadInstrumentDataAccessService ?? throw new ArgumentNullException(nameof(loadInstrumentDataAccessService));
            this._loadInstrumentFacilityAssociationDataAccessService = loadInstrumentFacilityAssociationDataAccessService ?? throw new ArgumentNullException(nameof(loadInstrumentFacilityAssociationDataAccessService));
            this._loadInstrumentUserAssociationDataAccessService = loadInstrumentUserAssociationDataAccessService ?? throw new ArgumentNullException(nameof(loadInstrumentUserAssociationDataAccessService));
            this._algoCommonSettingsLoadService = algoCommonSettingsLoadService ?? throw new ArgumentNullException(nameof(algoCommonSettingsLoadService));
            this._logger = logFactoryService.Create(Constants.LoggerName);
        }

        /// <inheritdoc/>
        public DtoBusinessResultEntities<DtoInstrumentUsersAndFacilitiesLoadResult> Load()
            => LoadByFilter(loadFilter: null);

        /// <inheritdoc/>
        public async Task<DtoBusinessResultEntities<DtoInstrumentUsersAndFacilitiesLoadResult>> LoadAsync(
            CancellationToken cancellationToken)
            => await LoadByFilterAsync(loadFilter: null, cancellationToken);

        /// <inheritdoc/>
        public DtoBusinessResultEntities<DtoInstrumentUsersAndFacilitiesLoadResult> LoadByFilter(DtoInstrumentLoadFilter loadFilter)
        {
            // Starts as an empty list, so a load with no usable instrument ids, or a failure
            // before the DTOs are built, still yields a non-null collection in the result.
            IEnumerable<DtoInstrumentUsersAndFacilitiesLoadResult> dtoInstrumentList = new List<DtoInstrumentUsersAndFacilitiesLoadResult>();

            // The data store service is requested from the factory on every call. Start must run
            // before any data access call, and every exit from the try ends with Commit or
            // Rollback on this same instance.
            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);
            try
            {
                databaseStoreService.Start(auditTrailSession: null);

                // ToList reads the instruments once, so they can be enumerated both for the id
                // list and again inside CreateInstrumentDtoList.
                List<Instrument> instrumentList = _loadInstrumentDataAccessService.LoadInstruments(loadFilter).ToList();

                // Null entries are skipped, so instruments [A, null, B] give ids [A.Id, B.Id]. An
                // empty list, or one holding only nulls, gives no ids.
                var instrumentIds = instrumentList
                    .Where(i => i is not null)
                    .Select(i => i.Id)
                    .ToList();

                // Loaded even when no instrument matched, but it only reaches the result through
                // CreateInstrumentDtoList, which attaches this same object to every DTO.
                AlgoCommonSettings algoCommonSettings = this._algoCommonSettingsLoadService.Load();
                if (instrumentIds.Any())
                {
                    // Each association kind is fetched in one query for all ids and split per
                    // instrument in memory, rather than queried once per instrument.
                    List<InstrumentUserAssociation> instrumentUserAssociations = _loadInstrumentUserAssociationDataAccessService
                        .LoadInstrumentUserAssociationsByInstrumentIds(instrumentIds)
                        .ToList();

                    List<InstrumentFacilityAssociation> instrumentFacilityAssociations = _loadInstrumentFacilityAssociationDataAccessService
                        .LoadInstrumentFacilityAssociationsByInstrumentIds(instrumentIds)
                        .ToList();

                    dtoInstrumentList = CreateInstrumentDtoList(
                        instrumentList,
                        instrumentUserAssociations,
                        instrumentFacilityAssociations,
                        algoCommonSettings);
                }

                // Commit runs after the DTO list is built. A DataStoreException thrown here
                // reaches the catch below with dtoInstrumentList already filled, so the failed
                // result still carries those DTOs.
                databaseStoreService.Commit();
            }
            catch (DataStoreException dse)
            {
                _logger.Error(dse, $"Data store failure while loading instruments");
                databaseStoreService.Rollback();

                // Here dtoInstrumentList is never null, because it starts as an empty list and
                // CreateInstrumentDtoList returns a new list. The failed result therefore holds
                // either that empty list or the DTOs built before the failure.
                return new DtoBusinessResultEntities<DtoInstrumentUsersAndFacilitiesLoadResult>(
                    isOperationSuccessful: false,
                    InstrumentManagementMessageIds.DataStoreLoadFailure,
                    dtoInstrumentList ?? Array.Empty<DtoInstrumentUsersAndFacilitiesLoadResult>());
            }
            catch (Exception e)
            {
                // log unhandled exception
                _logger.Error(e, $"Failure while loading instruments.");
                // Other errors roll back the session and are rethrown by the bare throw with their
                // original stack, so callers see the exception rather than a failed result.
                databaseStoreService.Rollback();
                throw;
            }

            // Reached only after a successful Commit; a filter that matches nothing still returns
            // success with an empty collection.
            return new DtoBusinessResultEntities<DtoInstrumentUsersAndFacilitiesLoadResult>(
                isOperationSuccessful: true, 
                dtoInstrumentList ?? new List<DtoInstrumentUsersAndFacilitiesLoadResult>());
        }

        /// <inheritdoc/>
        public async Task<DtoBusinessResultEntities<DtoInstrumentUsersAndFacilitiesLoadResult>> LoadByFilterAsync(
            DtoInstrumentLoadFilter loadFilter,
            CancellationToken cancellationToken)
        {
            // Unlike the sync path, this starts as null. The coalescing in both returns replaces
            // it with an empty collection when no DTOs were built.
            IEnumerable<DtoInstrumentUsersAndFacilitiesLoadResult> dtoInstrumentList = null;

            // Follows the same session pattern as LoadByFilter: Start runs before the awaited
            // loads, then Commit or Rollback is called on this instance.
            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);
            try
            {
                databaseStoreService.Start(auditTrailSession: null);
                // The token goes only to the awaited data access calls. An
                // OperationCanceledException is not a DataStoreException, so it lands in the
                // general catch and is logged, rolled back and rethrown.
                List<Instrument> instrumentList = (await _loadInstrumentDataAccessService.LoadInstrumentsAsync(loadFilter, cancellationToken)).ToList();

                List<System.Guid> instrumentIds = instrumentList
                    .Where(i => i is not null)
                    .Select(i => i.Id)
                    .ToList();

                // The settings load is synchronous and takes no cancellation token, even on this
                // async path.
                AlgoCommonSettings algoCommonSettings = this._algoCommonSettingsLoadService.Load();
                if (instrumentIds.Any())
                {
                    // The user and facility queries are awaited one after the other, inside the
                    // same session.
                    List<InstrumentUserAssociation> instrumentUserAssociations = (await this._loadInstrumentUserAssociationDataAccessService.LoadInstrumentUserAssociationsByInstrumentIdsAsync(instrumentIds, cancellationToken))
                        .ToList();

                    var instrumentFacilityAssociations = (await this._loadInstrumentFacilityAssociationDataAccessService.LoadInstrumentFacilityAssociationsByInstrumentIdsAsync(instrumentIds, cancellationToken))
                        .ToList();

                    dtoInstrumentList = CreateInstrumentDtoList(
                        instrumentList,
                        instrumentUserAssociations,
                        instrumentFacilityAssociations,
                        algoCommonSettings);
                }

                databaseStoreService.Commit();
            }
            catch (DataStoreException dse)
            {
                _logger.Error(dse, $"Data store failure while loading instruments");
                databaseStoreService.Rollback();

                // If the failure came before the DTOs were built, dtoInstrumentList is still null
                // and Array.Empty supplies the empty collection.
                return new DtoBusinessResultEntities<DtoInstrumentUsersAndFacilitiesLoadResult>(
                    isOperationSuccessful: false,
                    InstrumentManagementMessageIds.DataStoreLoadFailure,
                    dtoInstrumentList ?? Array.Empty<DtoInstrumentUsersAndFacilitiesLoadResult>());
            }
            catch (Exception e)
            {
                // log unhandled exception
                _logger.Error(e, $"Failure while loading instruments.");
                databaseStoreService.Rollback();
                throw;
            }

            // The fallback covers the no-ids case, where CreateInstrumentDtoList never ran.
            return new DtoBusinessResultEntities<DtoInstrumentUsersAndFacilitiesLoadResult>(
                isOperationSuccessful: true, 
                dtoInstrumentList ?? new List<DtoInstrumentUsersAndFacilitiesLoadResult>());
        }

        #region Methods

        /// <summary>
        /// Creates a list of <see cref="DtoInstrumentUsersAndFacilitiesLoadResult"/> objects.
        /// </summary>
        /// <param name="instrumentList">
        /// List of <see cref="Instrument"/> objects.
        /// </param>
        /// <param name="instrumentUserAssociations">
        /// List of <see cref="InstrumentUserAssociation"/> objects.
        /// </param>
        /// <param name="instrumentFacilityAssociations">
        /// List of <see cref="InstrumentFacilityAssociation"/> objects.
        /// </param>
        /// <param name="algoCommonSettings">
        /// Algo common settings to append to the result objects.
        /// </param>
        /// <returns>
        /// The list of <see cref="DtoInstrumentUsersAndFacilitiesLoadResult"/> objects.
        /// </returns>
        private IEnumerable<DtoInstrumentUsersAndFacilitiesLoadResult> CreateInstrumentDtoList(
            IEnumerable<Instrument> instrumentList,
            List<InstrumentUserAssociation> instrumentUserAssociations,
            List<InstrumentFacilityAssociation> instrumentFacilityAssociations,
            AlgoCommonSettings algoCommonSettings)
        {
            // All three lists must be non-null. algoCommonSettings is not checked; if it is null,
            // every DTO gets a null CommonSettings.
            if (instrumentList is null)
            {
                throw new ArgumentNullException(nameof(instrumentList));
            }
            if (instrumentUserAssociations is null)
            {
                throw new ArgumentNullException(nameof(instrumentUserAssociations));
            }
            if (instrumentFacilityAssociations is null)
            {
                throw new ArgumentNullException(nameof(instrumentFacilityAssociations));
            }

            List<DtoInstrumentUsersAndFacilitiesLoadResult> dtoList = new List<DtoInstrumentUsersAndFacilitiesLoadResult>();

            // create Dtos
            foreach (Instrument instrument in instrumentList)
            {
                // Null instruments produce no DTO, matching the null filter used when the ids were
                // collected.
                if (instrument is null)
                {
                    continue;
                }

                // Each DTO keeps only the non-null associations whose InstrumentId equals this
                // instrument's Id. For instruments A and B and user associations [A, A, null, C],
                // A gets two, B gets an empty list, and the one for C appears in no DTO. Each
                // filter scans the whole association list, and a repeated instrument yields a
                // second DTO with the same associations.
                DtoInstrumentUsersAndFacilitiesLoadResult dtoInstrument = new DtoInstrumentUsersAndFacilitiesLoadResult
                {
                    Instrument = instrument,
                    InstrumentUserAssociations = instrumentUserAssociations
                        .Where(iua => iua is not null &&
                            iua.InstrumentId == instrument.Id)
                        .ToList(),
                    InstrumentFacilityAssociations = instrumentFacilityAssociations
                        .Where(iua => iua is not null &&
                            iua.InstrumentId == instrument.Id)
                        .ToList(),
                    CommonSettings = algoCommonSettings
                };
                dtoList.Add(dtoInstrument);
            }

            return dtoList;
        }

        #endregion
    }
}
