/*
 * Builds the overview list of one patient's audiology tests: inside a data store unit of work it
 * loads the tests, then the free-text comments, predefined comment associations and predefined tag
 * associations that reference those tests' detail ids, and joins them onto one DTO per test. User,
 * facility and location name lookups are loaded lazily on the first call and then shared by every
 * later call on the instance. The sync and async entry points follow the same order: Initialize,
 * Start, load, map and join, Commit, or on any exception log, Rollback and rethrow. The finished
 * list is handed to the grouping service before it is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.ANNA.Dto.AudiologyTestManagement.Results;
using QuareVel.ANNA.Services.Contracts.AudiologyTestManagement;
using QuareVel.ANNA.Services.Model;
using QuareVel.AudiologyTestManagement.Contracts.Services;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.CommentManagement.Model;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.PatientAudiologyTest;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Dto;
using QuareVel.FacilityManagement.Contracts.Services;
using QuareVel.FreeTextCommentManagement.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.LocationManagement.Contracts.Services;
using QuareVel.PredefinedCommentAssociationManagement.Contracts.Services;
using ModelAudiologyTestInformation = QuareVel.AudiologyTestManagement.Model.AudiologyTestInformation;
using QuareVel.TagManagement.Contracts.Services.PredefinedTagAssociations;
using QuareVel.TagManagement.Model;
using QuareVel.TrackingManagement.Model;
using QuareVel.UserManagement.Contracts.Services;

namespace QuareVel.ANNA.Services.AudiologyTestManagement;

/// <summary>
/// Several of its dependencies are fixed at construction, including the test type name provider
/// chosen from tracking configuration, so configuration changes after that are not seen by this
/// instance.
/// </summary>
internal class LoadAudiologyTestInformationOverviewService : ILoadAudiologyTestInformationOverviewService
{
    private readonly ILogger _logger;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    private readonly ILoadPatientAudiologyTestDataAccessService _loadAudiologyTestInformationDataAccessService;
    private readonly IProvideUserNamesService _loadUserNamesService;
    private readonly ILoadFacilityListService _loadFacilitiesService;
    private readonly ILoadLocationListService _loadLocationTypesService;
    private readonly IProvideTestTypeName _testTypeNameService;
    private readonly IGroupAudiologyTestsService _audiologyTestGroupingService;
    private readonly ILoadPredefinedCommentAssociationListService _predefinedCommentAssociationListLoadService;
    private readonly ILoadFreeTextCommentListService _freeTextCommentListLoadService;
    private readonly ILoadPredefinedTagAssociationService _loadPredefinedTagAssociationService;

    /// <summary>
    /// Name lookup caches filled once by Initialize under the lock and only read afterwards by
    /// LoadAudiologyTestOverviewDto; they are never refreshed for the lifetime of the instance.
    /// </summary>
    private IDictionary<Guid, string> _userNamesDictionary;
    private Dictionary<Guid, string> _facilityNamesDictionary;
    private Dictionary<Guid, string> _locationTypeNamesDictionary;
    private bool _isInitialized;
    private readonly object _initializationLocker = new();

    public LoadAudiologyTestInformationOverviewService(
        ILogFactoryService logFactoryService,
        ITypeResolverService typeResolverService,
        IProvideDataStoreFactoryService dataStoreFactoryService,
        ILoadConfigurationService<TrackingSystemConfiguration> loadTrackingConfigurationService,
        ILoadPatientAudiologyTestDataAccessService loadAudiologyTestInformationDataAccessService,
        IProvideUserNamesService loadUserNamesService,
        ILoadFacilityListService loadFacilitiesService,
        ILoadLocationListService loadLocationTypesService,
        IGroupAudiologyTestsService audiologyTestGroupingService,
        ILoadPredefinedCommentAssociationListService predefinedCommentAssociationListLoadService,
        ILoadFreeTextCommentListService freeTextCommentListLoadService,
        ILoadPredefinedTagAssociationService loadPredefinedTagAssociationService)
    {
        // The log factory is checked up front because the logger is created only at the end of the
        // constructor.
        if (logFactoryService == null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _loadAudiologyTestInformationDataAccessService = loadAudiologyTestInformationDataAccessService ?? throw new ArgumentNullException(nameof(loadAudiologyTestInformationDataAccessService));
        _audiologyTestGroupingService = audiologyTestGroupingService ?? throw new ArgumentNullException(nameof(audiologyTestGroupingService));
        _loadUserNamesService = loadUserNamesService ?? throw new ArgumentNullException(nameof(loadUserNamesService));
        _loadFacilitiesService = loadFacilitiesService ?? throw new ArgumentNullException(nameof(loadFacilitiesService));
        _loadLocationTypesService = loadLocationTypesService ?? throw new ArgumentNullException(nameof(loadLocationTypesService));
        _predefinedCommentAssociationListLoadService = predefinedCommentAssociationListLoadService ?? throw new ArgumentNullException(nameof(predefinedCommentAssociationListLoadService));
        _freeTextCommentListLoadService = freeTextCommentListLoadService ?? throw new ArgumentNullException(nameof(freeTextCommentListLoadService));
        _loadPredefinedTagAssociationService = loadPredefinedTagAssociationService ?? throw new ArgumentNullException(nameof(loadPredefinedTagAssociationService));

        // A null tracking configuration id falls back to the factory default signature, so a test
        // type name provider is always resolved, either the configured one or the default.
        var testTypeNameSettingsId = loadTrackingConfigurationService.Load().TrackingSystemConfigurationId
                                     ?? Signatures.FactoryDefaultSettings;
        _testTypeNameService = typeResolverService.ResolveOrFactoryDefault<IProvideTestTypeName>(testTypeNameSettingsId);

        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    #region Implementation of ILoadAudiologyTestInformationOverviewService

    /// <summary>
    /// Returns a fully built list, not a deferred query, so all reading happens before the unit of
    /// work is committed.
    /// </summary>
    public IEnumerable<DtoAudiologyTestOverview> GetById(Guid patientId)
    {
        // The name caches must be filled before mapping, otherwise facility, location and user
        // names would come out null.
        Initialize();

        var dataStoreService = _dataStoreFactoryService.Get(Signatures.DataStorePatientAndTests);
        try
        {
            dataStoreService.Start();

            // Materialized once because the tests are enumerated twice, once for the ids and once
            // for the DTOs.
            var audiologyTests = _loadAudiologyTestInformationDataAccessService.LoadPatientAudiologyTestsByPatientId(patientId).ToList();
            // Null entries and tests without a detail id are left out of the id list, so comments
            // and tags are only queried for tests that can be referenced.
            var audiologyTestIds = audiologyTests
                .Where(ati => ati?.TestDetailId != null)
                .Select(ati => ati.TestDetailId)
                .ToList();

            // Empty defaults let the joins below give every DTO an empty group when nothing is
            // loaded.
            IEnumerable<FreeTextComment> freeTextComments = Array.Empty<FreeTextComment>();
            IEnumerable<PredefinedCommentAssociation> predefinedCommentAssociations = Array.Empty<PredefinedCommentAssociation>();
            IEnumerable<PredefinedTagAssociation> predefinedTagAssociations = Array.Empty<PredefinedTagAssociation>();

            // With no usable ids the three lookups are skipped entirely; a patient with no tests
            // gets an empty list without further queries.
            if (audiologyTestIds.Any())
            {
                var loadFreeTextCommentEntitiesResult = _freeTextCommentListLoadService.LoadByReferenceIds(audiologyTestIds);
                freeTextComments = loadFreeTextCommentEntitiesResult.Entities;

                var loadPredefinedCommentAssociationEntitesResult = _predefinedCommentAssociationListLoadService.LoadByReferenceIds(audiologyTestIds);
                predefinedCommentAssociations = loadPredefinedCommentAssociationEntitesResult.Entities;

                var loadPredefinedTagAssociationsResult = _loadPredefinedTagAssociationService.Load(audiologyTestIds);
                predefinedTagAssociations = loadPredefinedTagAssociationsResult.Entities;
            }

            var audiologyTestOverviews = LoadAudiologyTestOverviewDto(audiologyTests, freeTextComments, predefinedCommentAssociations, predefinedTagAssociations);

            // Committed only after the DTO list is built, so the whole read runs inside one
            // started unit of work.
            dataStoreService.Commit();
            return audiologyTestOverviews;
        }
        catch (DataStoreException ex)
        {
            _logger.Error(ex, $"Data store failure while loading tests for patient ID {patientId}");
            dataStoreService.Rollback();
            throw;
        }
        catch (Exception ex)
        {
            _logger.Error(ex, $"Failure while loading tests for patient ID {patientId}");
            dataStoreService.Rollback();
            throw;
        }
    }

    /// <summary>
    /// Same sequence as GetById, but each load is awaited in turn with the token; a cancellation
    /// surfaces as an exception that is logged, rolled back and rethrown like any other failure.
    /// </summary>
    public async Task<IEnumerable<DtoAudiologyTestOverview>> GetByIdAsync(Guid patientId, CancellationToken cancellationToken)
    {
        Initialize();

        var dataStoreService = _dataStoreFactoryService.Get(Signatures.DataStorePatientAndTests);
        try
        {
            dataStoreService.Start();

            var audiologyTests = (await _loadAudiologyTestInformationDataAccessService.LoadPatientAudiologyTestsByPatientIdAsync(patientId, cancellationToken)).ToList();
            var audiologyTestIds = audiologyTests
                .Where(ati => ati?.TestDetailId != null)
                .Select(ati => ati.TestDetailId)
                .ToList();

            IEnumerable<FreeTextComment> freeTextComments = Array.Empty<FreeTextComment>();
            IEnumerable<PredefinedCommentAssociation> predefinedCommentAssociations = Array.Empty<PredefinedCommentAssociation>();
            IEnumerable<PredefinedTagAssociation> predefinedTagAssociations = Array.Empty<PredefinedTagAssociation>();

            if (audiologyTestIds.Any())
            {
                var loadFreeTextCommentEntitiesResult = await _freeTextCommentListLoadService.LoadByReferenceIdsAsync(audiologyTestIds, cancellationToken);
                freeTextComments = loadFreeTextCommentEntitiesResult.Entities;

                var loadPredefinedCommentAssociationEntitesResult = await _predefinedCommentAssociationListLoadService.LoadByReferenceIdsAsync(audiologyTestIds, cancellationToken);
                predefinedCommentAssociations = loadPredefinedCommentAssociationEntitesResult.Entities;

                var loadPredefinedTagAssociationsResult = await _loadPredefinedTagAssociationService.LoadAsync(audiologyTestIds, cancellationToken);
                predefinedTagAssociations = loadPredefinedTagAssociationsResult.Entities;
            }

            var audiologyTestOverviews = LoadAudiologyTestOverviewDto(audiologyTests, freeTextComments, predefinedCommentAssociations, predefinedTagAssociations);

            dataStoreService.Commit();
            return audiologyTestOverviews;
        }
        catch (DataStoreException ex)
        {
            _logger.Error(ex, $"Data store failure while loading tests for patient ID {patientId} (async)");
            dataStoreService.Rollback();
            throw;
        }
        catch (Exception ex)
        {
            _logger.Error(ex, $"Failure while loading tests for patient ID {patientId} (async)");
            dataStoreService.Rollback();
            throw;
        }
    }

    /// <summary>
    /// Maps each test to a DTO, attaches its comments and tags by matching the test detail id
    /// against each entity's reference id, then lets the grouping service process the finished
    /// list.
    /// </summary>
    private IEnumerable<DtoAudiologyTestOverview> LoadAudiologyTestOverviewDto(
        IEnumerable<ModelAudiologyTestInformation> audiologyTests,
        IEnumerable<FreeTextComment> freeTextComments,
        IEnumerable<PredefinedCommentAssociation> predefinedCommentAssociations,
        IEnumerable<PredefinedTagAssociation> predefinedTagAssociations)
    {
        // The comment and tag sequences are not checked because both callers pass at least empty
        // arrays.
        if (audiologyTests == null)
        {
            throw new ArgumentNullException(nameof(audiologyTests));
        }

        // Name lookups scan the cached dictionaries; a missing key yields the default pair whose
        // Value is null, and a cache that was never filled yields null through the
        // null-conditional, so for example an unknown FacilityId gives a null FacilityName.
        var dtoList = audiologyTests
            .Select(at => new DtoAudiologyTestOverview
            {
                AudiologyTestId = at.TestDetailId,
                PatientId = at.PatientId,
                BinauralTestId = at.BinauralTestDetailId,
                SequenceGroupId = at.SequenceGroupId,
                TestType = (int)at.TestType,
                TestTypeSignature = at.TestTypeSignature,
                CommonTestName = _testTypeNameService.Get((int)at.TestType),
                TestName = at.TestName,
                TestTimeStamp = at.TestDate,
                Ear = (TestObject)at.TestObject,
                RightEarTestResult = (AudiologyTestResult?)at.RightEarTestResult,
                LeftEarTestResult = (AudiologyTestResult?)at.LeftEarTestResult,
                DurationMs = at.Duration,
                DataOrigin = at.DataOrigin,
                FacilityId = at.FacilityId,
                FacilityName = _facilityNamesDictionary?.FirstOrDefault(f => f.Key == at.FacilityId).Value,
                LocationTypeId = at.FacilityLocationId,
                LocationTypeName = _locationTypeNamesDictionary?.FirstOrDefault(lt => lt.Key == at.FacilityLocationId).Value,
                UserAccountId = at.UserAccountId,
                UserAccountLoginName = _userNamesDictionary?.FirstOrDefault(u => u.Key == at.UserAccountId).Value,
                InstrumentId = at.InstrumentId,
                TestRawDataSerializerConfigurationId = at.TestRawDataSerializerConfigurationId,
                TestRawDataSerializerId = at.TestRawDataSerializerId,
                TestRawDataType = at.TestRawDataType,
                TestRawData = at.TestRawData
            })
            .GroupJoin(
                freeTextComments,
                dto => dto.AudiologyTestId,
                ftc => ftc.ReferenceId,
                (dto, group) =>
                {
                    // GroupJoin emits every DTO even without matches, so a test with no comments
                    // gets an empty sequence; a test whose id matches two comments' ReferenceId
                    // gets both. Null keys never match in a group join, so tests without a detail
                    // id also get empty groups.
                    dto.FreeTextComments = @group?.Select(ftc => ftc);
                    return dto;
                })
            .GroupJoin(
                predefinedCommentAssociations,
                dto => dto?.AudiologyTestId,
                pdaAssoc => pdaAssoc?.ReferenceId,
                (dto, group) =>
                {
                    // The null guards keep this join from failing on a null DTO; the mapping step
                    // itself never produces one.
                    if (dto != null)
                    {
                        dto.PredefinedCommentAssociations = @group?.Select(assoc => assoc);
                    }

                    return dto;
                })
            .GroupJoin(
                predefinedTagAssociations,
                dto => dto?.AudiologyTestId,
                pta => pta?.TagEntityReferenceId,
                (dto, group) =>
                {
                    if (dto != null)
                    {
                        // Tag associations are matched by TagEntityReferenceId rather than
                        // ReferenceId.
                        dto.PredefinedTagAssociations = @group?.Select(assoc => assoc);
                    }

                    return dto;
                });
        // Materializing here matters: the join selectors mutate and return the same DTO instances,
        // and without a list every later enumeration would rebuild fresh DTOs, losing whatever
        // Group changes on them.
        var dtoListAsList = dtoList.ToList();

        // The same list instance passed to Group is returned, so any changes it makes to the items
        // or the list are what callers receive.
        _audiologyTestGroupingService.Group(dtoListAsList);

        return dtoListAsList;
    }

    #endregion

    #region Helper

    /// <summary>
    /// Double-checked locking: the first check skips the lock once loading is done, and the second
    /// stops two threads that both passed the first check from loading twice.
    /// </summary>
    private void Initialize()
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

            _userNamesDictionary = _loadUserNamesService.Get();
            // ToDictionary throws on a duplicate facility or location id; the flag then stays
            // false and the next call retries the whole load.
            _facilityNamesDictionary = _loadFacilitiesService.Load(false).ToDictionary(f => f.Id, f => f.Name);
            _locationTypeNamesDictionary = _loadLocationTypesService.Load(false).ToDictionary(lt => lt.Id, lt => lt.Name);

            // Set last so that a failure in any of the three loads leaves the instance
            // uninitialized rather than half filled.
            _isInitialized = true;
        }
    }

    #endregion
}
