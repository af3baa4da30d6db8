/*
 * Builds the data exchange result set for one device synchronization by running a fixed sequence
 * of loads inside one transaction on the configuration data store. The constructor stores the
 * injected load, collection and resolver services. GetAsync queries them in turn and appends each
 * result to a single result set. Most steps are gated by the device's configuration capabilities,
 * by DeviceSynchronizationOptions flags the client may expose, and by feature or platform
 * settings. Patient ids from the worklist step key the later risk indicator, test and comment
 * loads, and test detail ids read back from the set key the test-linked comment loads, so those
 * steps must keep their order. A DataStoreException rolls back and yields an unsuccessful result;
 * any other exception rolls back, is logged and is rethrown.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.ApplicationManagement.Model;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.CommentManagement.Model;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.Dto;
using QuareVel.Dto.InstrumentManagement;
using QuareVel.Dto.PatientManagement;
using QuareVel.Dto.PredefinedCommentManagement;
using QuareVel.Dto.ProfileManagement;
using QuareVel.Dto.RiskIndicatorManagement;
using QuareVel.Dto.SiteFacilityManagement;
using QuareVel.FeatureManagement;
using QuareVel.FreeTextCommentManagement.Contracts.Services;
using QuareVel.InstrumentManagement.Contracts.Model;
using QuareVel.InstrumentManagement.Contracts.Services;
using QuareVel.InstrumentManagement.Model;
using QuareVel.InstrumentManagement.Model.Platform;
using QuareVel.InstrumentManagement.Model.Platform.Algo;
using QuareVel.InstrumentManagement.Model.Platform.QScreen;
using QuareVel.IoC.Contracts.Services;
using QuareVel.DeviceConfigurationSynchronization.Services.Facilities;
using QuareVel.DeviceConfigurationSynchronization.Services.Patients;
using QuareVel.DeviceConfigurationSynchronization.Services.Users;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.PatientAudiologyTest;
using QuareVel.PatientManagement.Contracts.Services.RaceType;
using QuareVel.PatientManagement.Contracts.Services.WorkLists;
using QuareVel.PatientManagement.Model;
using QuareVel.PredefinedCommentAssociationManagement.Contracts.Services;
using QuareVel.PredefinedCommentManagement.Contracts.Services;
using QuareVel.ProfileManagement.Contracts.Services;
using QuareVel.ProfileManagement.Contracts.Services.ProfileAccessPermissions;
using QuareVel.ProfileManagement.Model;
using QuareVel.RiskIndicatorManagement.Contracts.Services;
using QuareVel.RiskIndicatorManagement.Model;
using QuareVel.TrackingManagement.Model;
using QuareVel.UserManagement.Model;
using QuareVel.DataAccessLayer.Contracts.InstrumentManagement.Services;
using QuareVel.DataExchange.Contracts.Services.DataExchangeResultSets;
using QuareVel.DataExchange.Model.DataExchangeResultSets;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using InstrumentTypes = QuareVel.JALROVEX.Model.DeviceManagement.DeviceType;

namespace QuareVel.DeviceConfigurationSynchronization.Services
{
    /// <summary>
    /// Collects the configuration and patient data for one device synchronization into a single
    /// data exchange result set.
    /// </summary>
    class DeviceConfigurationAcquisitionService : IAcquireDeviceConfigurationService<IClient>
    {
        /// <summary>
        /// Asked once per GetAsync call for the store registered under
        /// DependencyRegistrationServices.DataStoreConfigurations. That store's Start, Commit and
        /// Rollback bracket every load made in the call.
        /// </summary>
        private readonly QuareVel.DataStore.Contracts.Services.IProvideDataStoreFactoryService _dataStoreFactoryService;
        /// <summary>
        /// Loaded on every call and added to the result set with no capability or option gate.
        /// </summary>
        private readonly ILoadConfigurationService<DtoPatientManagementConfiguration> _patientManagementConfigurationLoadService;
        /// <summary>
        /// Supplies the worklist patients. Their ids become the patientIds list that keys the risk
        /// indicator, test and patient comment loads.
        /// </summary>
        private readonly IProvidePatientWorkListService _patientWorkListLoadingService;
        /// <summary>
        /// Called once per worklist patient, not once for the whole list.
        /// </summary>
        private readonly ILoadPatientAudiologyTestService _loadPatientAudiologyTestsService;
        private readonly ILoadPredefinedCommentListService _predefinedCommentListLoadingService;
        /// <summary>
        /// Called up to twice per GetAsync, first with patient ids and then with test detail ids.
        /// Both results go into the same set.
        /// </summary>
        private readonly ILoadPredefinedCommentAssociationListService _loadPredefinedCommentAssociationsService;
        /// <summary>
        /// Loads the active risk indicator catalogue. It is separate from the per-patient risk
        /// indicator loader below.
        /// </summary>
        private readonly ILoadRiskIndicatorListService _riskIndicatorsLoadingService;
        private readonly ILoadPatientRiskIndicatorListService _loadPatientRiskIndicatorsService;
        /// <summary>
        /// Loads active race types. It is used only when MaxRaceTypes is positive and localizations
        /// exist.
        /// </summary>
        private readonly ILoadRaceTypeListService _loadRaceTypesService;
        /// <summary>
        /// Queried with a single-instrument filter built from instrumentId.
        /// </summary>
        private readonly ILoadInstrumentListDataAccessService _loadInstrumentListService;
        /// <summary>
        /// Its TrackingSystemConfigurationId is also the key used to resolve the device patients
        /// service and the common device configuration service.
        /// </summary>
        private readonly ILoadConfigurationService<TrackingSystemConfiguration> _trackingSystemConfigurationLoadService;
        private readonly ILoadProfileAccessPermissionAssociationListService _loadProfileAccessPermissionsService;
        /// <summary>
        /// Resolves keyed services at run time. Tracking-keyed services use the tracking system
        /// configuration id; the permission category service uses the application platform.
        /// </summary>
        private readonly ITypeResolverService _typeResolverService;
        /// <summary>
        /// Like the association loader, it is queried first with patient ids and then with test
        /// detail ids.
        /// </summary>
        private readonly ILoadFreeTextCommentListService _loadFreeTextCommentsService;
        /// <summary>
        /// Returns every preset. Active, feature, per-type and total filtering all happen in memory
        /// in GetAsync.
        /// </summary>
        private readonly ILoadInstrumentMeasurementPresetListService _loadInstrumentMeasurementPresetListService;
        /// <summary>
        /// Its SystemConfigurationCapabilities decide whether the worklist step runs at all.
        /// </summary>
        private readonly IApplicationSystemInformationService _applicationInformationService;
        /// <summary>
        /// Creates the empty result set that every section of GetAsync appends to.
        /// </summary>
        private readonly ICreateDataExchangeResultSetService _createDataExchangeResultSetService;
        /// <summary>
        /// Read once per call. Only its screening flags are used, to choose which preset types
        /// enter the preset selection.
        /// </summary>
        private readonly ILoadConfigurationService<FeatureConfiguration> _loadFeatureConfigurationService;
        /// <summary>
        /// Returns users for the instrument and site. Their profile ids drive the permission
        /// association load.
        /// </summary>
        private readonly QuareVel.DeviceConfigurationSynchronization.Services.Users.ICollectDeviceUserConfigurationService _deviceUserConfigurationCollectionService;
        /// <summary>
        /// Receives the client itself as well as the instrument, site and capabilities, unlike the
        /// user collector.
        /// </summary>
        private readonly QuareVel.DeviceConfigurationSynchronization.Services.Facilities.ICollectDeviceFacilityLocationTypeService _deviceFacilityAndLocationTypeConfigurationCollectionService;
        private readonly ILoadConfigurationService<UserManagementConfiguration> _loadUserManagementConfigurationService;
        /// <summary>
        /// Sent only to devices whose DeviceType equals InstrumentTypes.Algo7I.
        /// </summary>
        private readonly ILoadConfigurationService<AlgoCommonSettings> _algoCommonSettingsLoadService;
        /// <summary>
        /// Sent only to devices whose DeviceType equals InstrumentTypes.QScreen.
        /// </summary>
        private readonly ILoadConfigurationService<QScreenConfigurationSettings> _qScreenConfigurationLoadService;
        /// <summary>
        /// Used for the error entry on unexpected failures and for the debug timing line.
        /// </summary>
        private readonly QuareVel.Logger.Contracts.Services.ILogger _logger;

        /// <summary>
        /// Each dependency is null-checked before it is assigned, so construction fails fast with
        /// ArgumentNullException naming the first missing one. The checks run in the assignment
        /// order below, not the parameter order. No store is opened and nothing is loaded until
        /// GetAsync runs.
        /// </summary>
        public DeviceConfigurationAcquisitionService(ILogFactoryService logFactoryService,
                                               ITypeResolverService typeResolverService,
                                               IProvideDataStoreFactoryService dataStoreFactoryService,
                                               ILoadConfigurationService<DtoPatientManagementConfiguration> patientManagementConfigurationLoadService,
                                               IProvidePatientWorkListService patientWorkListLoadingService,
                                               ILoadPatientAudiologyTestService loadPatientAudiologyTestsService,
                                               ILoadPredefinedCommentAssociationListService loadPredefinedCommentAssociationsService,
                                               ILoadFreeTextCommentListService loadFreeTextCommentsService,
                                               ILoadPatientRiskIndicatorListService loadPatientRiskIndicatorsService,
                                               ILoadPredefinedCommentListService predefinedCommentListLoadingService,
                                               ILoadRiskIndicatorListService riskIndicatorsLoadingService,
                                               ILoadRaceTypeListService loadRaceTypesService,
                                               QuareVel.DeviceConfigurationSynchronization.Services.Users.ICollectDeviceUserConfigurationService deviceUserConfigurationCollectionService,
                                               ILoadConfigurationService<TrackingSystemConfiguration> trackingSystemConfigurationLoadService,
                                               ILoadProfileAccessPermissionAssociationListService loadProfileAccessPermissionsService,
                                               QuareVel.DeviceConfigurationSynchronization.Services.Facilities.ICollectDeviceFacilityLocationTypeService deviceFacilityAndLocationTypeConfigurationCollectionService,
                                               ILoadInstrumentListDataAccessService loadInstrumentListService,
                                               ILoadInstrumentMeasurementPresetListService loadInstrumentMeasurementPresetListService,
                                               IApplicationSystemInformationService applicationInformationService,
                                               ICreateDataExchangeResultSetService createDataExchangeResultSetService,
                                               ILoadConfigurationService<FeatureConfiguration> loadFeatureConfigurationService,
                                               ILoadConfigurationService<UserManagementConfiguration> loadUserManagementConfigurationService,
                                               ILoadConfigurationService<AlgoCommonSettings> algoCommonSettingsLoadService,
                                               ILoadConfigurationService<QScreenConfigurationSettings> qScreenConfigurationLoadService)
        {
            // The log factory is used only to create the logger, so it is checked but not stored.
            if (logFactoryService == null) throw new ArgumentNullException(nameof(logFactoryService));

            this._typeResolverService = typeResolverService ?? throw new ArgumentNullException(nameof(typeResolverService));
            this._dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            this._patientManagementConfigurationLoadService = patientManagementConfigurationLoadService ?? throw new ArgumentNullException(nameof(patientManagementConfigurationLoadService));
            this._patientWorkListLoadingService = patientWorkListLoadingService ?? throw new ArgumentNullException(nameof(patientWorkListLoadingService));
            this._loadPatientAudiologyTestsService = loadPatientAudiologyTestsService ?? throw new ArgumentNullException(nameof(loadPatientAudiologyTestsService));
            this._loadPredefinedCommentAssociationsService = loadPredefinedCommentAssociationsService ?? throw new ArgumentNullException(nameof(loadPredefinedCommentAssociationsService));
            this._loadFreeTextCommentsService = loadFreeTextCommentsService ?? throw new ArgumentNullException(nameof(loadFreeTextCommentsService));
            this._loadPatientRiskIndicatorsService = loadPatientRiskIndicatorsService ?? throw new ArgumentNullException(nameof(loadPatientRiskIndicatorsService));
            this._loadRaceTypesService = loadRaceTypesService ?? throw new ArgumentNullException(nameof(loadRaceTypesService));
            this._predefinedCommentListLoadingService = predefinedCommentListLoadingService ?? throw new ArgumentNullException(nameof(predefinedCommentListLoadingService));
            this._riskIndicatorsLoadingService = riskIndicatorsLoadingService ?? throw new ArgumentNullException(nameof(riskIndicatorsLoadingService));
            this._deviceUserConfigurationCollectionService = deviceUserConfigurationCollectionService ?? throw new ArgumentNullException(nameof(deviceUserConfigurationCollectionService));
            this._trackingSystemConfigurationLoadService = trackingSystemConfigurationLoadService ?? throw new ArgumentNullException(nameof(trackingSystemConfigurationLoadService));
            this._loadProfileAccessPermissionsService = loadProfileAccessPermissionsService ?? throw new ArgumentNullException(nameof(loadProfileAccessPermissionsService));
            this._deviceFacilityAndLocationTypeConfigurationCollectionService = deviceFacilityAndLocationTypeConfigurationCollectionService ?? throw new ArgumentNullException(nameof(deviceFacilityAndLocationTypeConfigurationCollectionService));
            this._loadInstrumentListService = loadInstrumentListService ?? throw new ArgumentNullException(nameof(loadInstrumentListService));
            this._loadInstrumentMeasurementPresetListService = loadInstrumentMeasurementPresetListService ?? throw new ArgumentNullException(nameof(loadInstrumentMeasurementPresetListService));
            this._applicationInformationService = applicationInformationService ?? throw new ArgumentNullException(nameof(applicationInformationService));
            this._createDataExchangeResultSetService = createDataExchangeResultSetService ?? throw new ArgumentNullException(nameof(createDataExchangeResultSetService));
            this._loadFeatureConfigurationService = loadFeatureConfigurationService ?? throw new ArgumentNullException(nameof(loadFeatureConfigurationService));
            this._loadUserManagementConfigurationService = loadUserManagementConfigurationService ?? throw new ArgumentNullException(nameof(loadUserManagementConfigurationService));
            this._algoCommonSettingsLoadService = algoCommonSettingsLoadService ?? throw new ArgumentNullException(nameof(algoCommonSettingsLoadService));
            this._qScreenConfigurationLoadService = qScreenConfigurationLoadService ?? throw new ArgumentNullException(nameof(qScreenConfigurationLoadService));

            // The logger is created last, after every other check has passed, under the shared
            // Constants.LoggerName.
            this._logger = logFactoryService.Create(Constants.LoggerName);
        }

        /// <summary>
        /// Builds the result set sent to a device during synchronization. Each part is added only
        /// if the device's capabilities and the client's sync options allow it, and parts that come
        /// back empty are left out. The client must not be null. deviceConfigurationCapabilities is
        /// dereferenced without a check, and manufacturerInformation is dereferenced whenever the
        /// Download option is set.
        /// </summary>
        public async Task<DtoBusinessResultEntity<IDataExchangeResultSet>> GetAsync(IClient client,
                                                                                    ApplicationDevicePlatform? applicationPlatform,
                                                                                    DtoInstrumentUsersAndFacilitiesLoadResult dtoInstrumentRegistrationInformation,
                                                                                    IProvideManufacturerInformation manufacturerInformation,
                                                                                    Guid? instrumentId,
                                                                                    IProvideSiteInformation siteAssignmentInformation,
                                                                                    IProvideDeviceConfigurationCapabilities deviceConfigurationCapabilities,
                                                                                    IProvideLocalizationInformation localizationCapabilities,
                                                                                    CancellationToken cancellationToken)
        {
            // Only client is validated here. applicationPlatform, instrumentId and
            // localizationCapabilities each get their own null branch further down.
            if (client == null) throw new ArgumentNullException(nameof(client));

            // The store is fetched outside the try and before the stopwatch starts. An exception
            // from the factory therefore propagates directly, with no rollback, error log or
            // timing line.
            var databaseStoreService = this._dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

            // Started before the result set and the localization list are built, so the logged
            // duration includes them as well as the transaction.
            var stopWatch = new Stopwatch();
            stopWatch.Start();

            // Sections append to this set in the order written below. On the DataStoreException
            // path the set is discarded; on success it becomes the entity of the returned result.
            var dataExchangeResultSet = this._createDataExchangeResultSetService.Create();

            // Localizations are ordered by key. A null localizationCapabilities leaves this null,
            // and "?.Any() == true" later treats null and empty alike, skipping predefined
            // comments, risk indicators and race types.
            var localizations = localizationCapabilities?.Localizations.OrderBy(x => x.Key).ToList();

            // The as-cast yields null instead of throwing when the client lacks
            // IProvideDeviceSynchronizationCapabilities. Every later flag test reads
            // DeviceSynchronizationOptions through this reference.
            var clientSynchronizationCapabitlies = client as IProvideDeviceSynchronizationCapabilities;

            // Everything from Start to Commit is one unit. The catch blocks roll back on any
            // exception thrown inside this block.
            try
            {
                // Every load below runs between Start and Commit, or Rollback on failure, on the
                // configuration data store obtained above.
                databaseStoreService.Start();

                // Read inside the transaction. Only SystemConfigurationCapabilities is used, for
                // the worklist gate.
                var applicationInformation = this._applicationInformationService.Get();

                // Loaded on every call, even though only the preset section reads it.
                var featureConfiguration = this._loadFeatureConfigurationService.Load();

                #region Patient Management Configuration

                var dtoPatientManagementConfiguration = this._patientManagementConfigurationLoadService.Load();

                // Added as returned, with no null check. The Algo, QScreen, common device and user
                // management settings later are added only when not null.
                dataExchangeResultSet.AddEntity(dtoPatientManagementConfiguration);

                #endregion

                #region Tracking system configuration

                // Dereferenced later for its TrackingSystemConfigurationId. This happens whenever
                // MaxPatients is positive, or when the configuration upload flag is set.
                var trackingSystemConfiguration = this._trackingSystemConfigurationLoadService.Load();

                dataExchangeResultSet.AddEntity(trackingSystemConfiguration);

                #endregion

                // Filled only by the worklist step. While it stays empty, the risk indicator, test
                // and patient-keyed comment loads are skipped.
                var patientIds = new List<Guid>();

                #region Patients        

                // A null SystemConfigurationCapabilities counts as a false
                // SupportsPatientWorkingList through "?? false". The worklist step, and with it
                // every patientIds-based load, is then skipped.
                if (applicationInformation.SystemConfigurationCapabilities?.SupportsPatientWorkingList ?? false)
                {
                    // clientSynchronizationCapabitlies is null when the client does not implement
                    // IProvideDeviceSynchronizationCapabilities. Then the masked value is null,
                    // the comparison is false and the block is skipped. The same holds for every
                    // option check in this method, so such a client receives only the patient
                    // management and tracking configurations.
                    if ((clientSynchronizationCapabitlies?.DeviceSynchronizationOptions & DeviceSynchronizationOption.IsPatientDataUploadAllowed) == DeviceSynchronizationOption.IsPatientDataUploadAllowed &&
                        deviceConfigurationCapabilities.MaxPatients > 0)
                    {
                        // The worklist is fetched in full and materialized once. The Any check,
                        // AddEntityRange and the id projection below therefore all work on the
                        // same list.
                        var patientsToTransferToDevice = (await this._patientWorkListLoadingService.GetAsync(cancellationToken)).Entities.ToList();

                        if (patientsToTransferToDevice.Any())
                        {
                            // The patient entities go into the set first; their ids are taken from
                            // the same local list, not read back from the set.
                            dataExchangeResultSet.AddEntityRange(patientsToTransferToDevice);

                            // patientIds drives every later patient-related load, so it stays
                            // empty unless the worklist step ran and returned entries. Distinct
                            // keeps a patient listed twice in the worklist from being queried
                            // twice.
                            patientIds.AddRange(patientsToTransferToDevice.Select(p => p.Id).Distinct().ToList());
                        }
                    }
                }

                #endregion               

                #region Device Patients

                // Device patients come from a service resolved by the tracking system
                // configuration id. The step is skipped when nothing is registered under that id.
                // These patients are not added to patientIds, so later risk indicator, comment and
                // test loads never cover them.
                if (deviceConfigurationCapabilities.MaxPatients > 0 && this._typeResolverService.IsResolvable<IProvideTrackingRelatedPatientsService>(trackingSystemConfiguration.TrackingSystemConfigurationId))
                {
                    // Resolution repeats the key checked by IsResolvable in the condition, so the
                    // two calls must keep using the same TrackingSystemConfigurationId.
                    var trackingRelatedPatientsService = this._typeResolverService.Resolve<IProvideTrackingRelatedPatientsService>(trackingSystemConfiguration.TrackingSystemConfigurationId);

                    // manufacturerInformation is passed to the resolved service. The result is
                    // added with no null or emptiness check, unlike most other sections.
                    var trackingRelatedPatients = trackingRelatedPatientsService.GetDevicePatients(manufacturerInformation);

                    dataExchangeResultSet.AddEntityRange(trackingRelatedPatients);
                }

                #endregion

                #region Patient Risk Indicators

                // Both limits must be positive before any option is checked. For example,
                // MaxPatients 10 with MaxRiskIndicators 0 sends no patient risk indicators even
                // with both upload flags set.
                if (deviceConfigurationCapabilities.MaxPatients > 0 && deviceConfigurationCapabilities.MaxRiskIndicators > 0)
                {
                    if ((clientSynchronizationCapabitlies?.DeviceSynchronizationOptions & DeviceSynchronizationOption.IsPatientDataUploadAllowed) == DeviceSynchronizationOption.IsPatientDataUploadAllowed &&
                        (clientSynchronizationCapabitlies?.DeviceSynchronizationOptions & DeviceSynchronizationOption.IsDeviceConfigurationUploadAllowed) == DeviceSynchronizationOption.IsDeviceConfigurationUploadAllowed)
                    {
                        // Risk indicators are only loaded for patients collected from the
                        // worklist. They are added only when the load succeeds and returns at
                        // least one entry.
                        if (patientIds.Any())
                        {
                            // One query covers all worklist patients, whereas tests are loaded
                            // patient by patient.
                            var loadPatientRiskIndicatorsResult = await this._loadPatientRiskIndicatorsService.LoadByPatientIdsAsync(patientIds, cancellationToken);

                            // Entities is materialized before IsOperationSuccessful is checked, so
                            // it is enumerated even when the load reports failure.
                            var patientRiskIndicators = loadPatientRiskIndicatorsResult.Entities.ToList();

                            if (loadPatientRiskIndicatorsResult.IsOperationSuccessful && patientRiskIndicators.Any())
                            {
                                dataExchangeResultSet.AddEntityRange(patientRiskIndicators);
                            }
                        }
                    }
                }

                #endregion

                #region Patient Test And Tests Related Information        

                // Needs only the test-data upload flag and at least one worklist patient.
                // MaxPatients is not checked here.
                if ((clientSynchronizationCapabitlies?.DeviceSynchronizationOptions & DeviceSynchronizationOption.IsPatientTestDataUploadAllowed) == DeviceSynchronizationOption.IsPatientTestDataUploadAllowed &&
                    patientIds.Any())
                {
                    // Tests are loaded one patient at a time, so the number of store calls grows
                    // with the worklist size.
                    foreach (var patientId in patientIds)
                    {
                        // Awaited one patient at a time in patientIds order, so tests are appended
                        // patient by patient in that order.
                        var patientAudiologyTests = await this._loadPatientAudiologyTestsService.LoadByPatientIdAsync(patientId, cancellationToken);

                        var patientAudiologyTestsList = patientAudiologyTests.ToList();

                        // A patient with no tests adds nothing and does not stop the loop.
                        if (patientAudiologyTestsList.Any())
                        {
                            dataExchangeResultSet.AddEntityRange(patientAudiologyTestsList);
                        }
                    }
                }

                // Test reference ids are read back from the result set rather than from the loop
                // above. They therefore include only tests already added, so with no
                // PatientTestTransfer option this list is empty and the test-linked comment loads
                // below are skipped.
                var testReferenceIds = dataExchangeResultSet.GetEntities<AudiologyTestInformation>().Select(ati => ati.TestDetailId).ToList();

                // Patient-keyed associations need positive MaxPatients and MaxPredefinedComments,
                // plus both the patient data and the configuration upload flags.
                if (deviceConfigurationCapabilities.MaxPatients > 0 && deviceConfigurationCapabilities.MaxPredefinedComments > 0)
                {
                    if ((clientSynchronizationCapabitlies?.DeviceSynchronizationOptions & DeviceSynchronizationOption.IsPatientDataUploadAllowed) == DeviceSynchronizationOption.IsPatientDataUploadAllowed &&
                        (clientSynchronizationCapabitlies?.DeviceSynchronizationOptions & DeviceSynchronizationOption.IsDeviceConfigurationUploadAllowed) == DeviceSynchronizationOption.IsDeviceConfigurationUploadAllowed)
                    {
                        // Uses the same patientIds as the risk indicator step, so it is skipped
                        // when no worklist patients were collected.
                        if (patientIds.Any())
                        {
                            // Comment associations are loaded twice: once keyed by patient ids
                            // here and once keyed by test detail ids below. Both results go into
                            // the same set, and any duplicate handling is up to AddEntityRange.
                            var loadPredefinedCommentAssociationsResult = await this._loadPredefinedCommentAssociationsService.LoadByReferenceIdsAsync(patientIds, cancellationToken);

                            // Results are added only on success with at least one entry. A failed
                            // load leaves the set unchanged and the sync continues.
                            if (loadPredefinedCommentAssociationsResult.IsOperationSuccessful &&
                                loadPredefinedCommentAssociationsResult.Entities.Any())
                            {
                                dataExchangeResultSet.AddEntityRange(loadPredefinedCommentAssociationsResult.Entities);
                            }
                        }
                    }
                }

                // This block is gated by ShouldTransferPatientTestsAndRelatedDataBack rather than
                // MaxPatients. It needs both the PatientTestTransfer and the Download options.
                if (deviceConfigurationCapabilities.ShouldTransferPatientTestsAndRelatedDataBack && deviceConfigurationCapabilities.MaxPredefinedComments > 0)
                {
                    if ((clientSynchronizationCapabitlies?.DeviceSynchronizationOptions & DeviceSynchronizationOption.IsPatientTestDataUploadAllowed) == DeviceSynchronizationOption.IsPatientTestDataUploadAllowed &&
                        (clientSynchronizationCapabitlies?.DeviceSynchronizationOptions & DeviceSynchronizationOption.IsDeviceConfigurationUploadAllowed) == DeviceSynchronizationOption.IsDeviceConfigurationUploadAllowed)
                    {
                        // Empty whenever no AudiologyTestInformation entities reached the set, so
                        // the test-keyed association load is skipped.
                        if (testReferenceIds.Any())
                        {
                            // Keyed by the TestDetailId values collected from the tests already in
                            // the set.
                            var loadPredefinedCommentAssociationsResult = await this._loadPredefinedCommentAssociationsService.LoadByReferenceIdsAsync(testReferenceIds, cancellationToken);

                            if (loadPredefinedCommentAssociationsResult.IsOperationSuccessful &&
                                loadPredefinedCommentAssociationsResult.Entities.Any())
                            {
                                dataExchangeResultSet.AddEntityRange(loadPredefinedCommentAssociationsResult.Entities);
                            }
                        }
                    }
                }

                // Patient free-text comments need a positive MaxPatients and only
                // IsPatientDataUploadAllowed. MaxPredefinedComments and the configuration upload
                // flag play no part.
                if (deviceConfigurationCapabilities.MaxPatients > 0)
                {
                    if ((clientSynchronizationCapabitlies?.DeviceSynchronizationOptions & DeviceSynchronizationOption.IsPatientDataUploadAllowed) == DeviceSynchronizationOption.IsPatientDataUploadAllowed)
                    {
                        if (patientIds.Any())
                        {
                            // Same reference-id API as the test-keyed load below; here the ids are
                            // patient ids.
                            var loadFreeTextCommentsResult = await this._loadFreeTextCommentsService.LoadByReferenceIdsAsync(patientIds, cancellationToken);

                            if (loadFreeTextCommentsResult.IsOperationSuccessful && loadFreeTextCommentsResult.Entities.Any())
                            {
                                dataExchangeResultSet.AddEntityRange(loadFreeTextCommentsResult.Entities);
                            }
                        }
                    }
                }

                // Free-text comments for tests need only PatientTestTransfer, unlike predefined
                // associations, which also need Download.
                if (deviceConfigurationCapabilities.ShouldTransferPatientTestsAndRelatedDataBack)
                {
                    // Needs ShouldTransferPatientTestsAndRelatedDataBack and the test-data upload
                    // flag. No per-device comment limit applies.
                    if ((clientSynchronizationCapabitlies?.DeviceSynchronizationOptions & DeviceSynchronizationOption.IsPatientTestDataUploadAllowed) == DeviceSynchronizationOption.IsPatientTestDataUploadAllowed)
                    {
                        if (testReferenceIds.Any())
                        {
                            // Keyed by test detail ids. Both free-text results end up in the same
                            // set.
                            var loadFreeTextCommentsResult = await this._loadFreeTextCommentsService.LoadByReferenceIdsAsync(testReferenceIds, cancellationToken);

                            if (loadFreeTextCommentsResult.IsOperationSuccessful && loadFreeTextCommentsResult.Entities.Any())
                            {
                                dataExchangeResultSet.AddEntityRange(loadFreeTextCommentsResult.Entities);
                            }
                        }
                    }
                }

                #endregion

                #region Predefined Comments

                // Predefined comments need a positive MaxPredefinedComments, the configuration
                // upload flag and at least one localization. The limit gates the step but does not
                // cap how many comments are added.
                if (deviceConfigurationCapabilities.MaxPredefinedComments > 0)
                {
                    if ((clientSynchronizationCapabitlies?.DeviceSynchronizationOptions & DeviceSynchronizationOption.IsDeviceConfigurationUploadAllowed) == DeviceSynchronizationOption.IsDeviceConfigurationUploadAllowed &&
                        localizations?.Any() == true)
                    {
                        // Only active comments are loaded. The result is materialized once into
                        // pcdis and added as a range.
                        var usedCommentIds = await this._predefinedCommentListLoadingService.LoadAsync(loadActiveCommentsOnly: true, cancellationToken);

                        var pcdis = usedCommentIds.ToList();

                        if (pcdis.Any())
                        {
                            dataExchangeResultSet.AddEntityRange(pcdis);
                        }
                    }
                }

                #endregion

                #region Risk Indicators

                // Same gate as predefined comments, with MaxRiskIndicators as the limit. The limit
                // gates the step but does not cap how many active indicators are added.
                if (deviceConfigurationCapabilities.MaxRiskIndicators > 0)
                {
                    if ((clientSynchronizationCapabitlies?.DeviceSynchronizationOptions & DeviceSynchronizationOption.IsDeviceConfigurationUploadAllowed) == DeviceSynchronizationOption.IsDeviceConfigurationUploadAllowed &&
                        localizations?.Any() == true)
                    {
                        // Only active risk indicators are loaded.
                        var usedRiskIndicators = await this._riskIndicatorsLoadingService.LoadAsync(loadActiveRisksOnly: true, cancellationToken);

                        var usedRiskIndicatorIdsResults = usedRiskIndicators.ToList();

                        if (usedRiskIndicatorIdsResults.Any())
                        {
                            dataExchangeResultSet.AddEntityRange(usedRiskIndicatorIdsResults);
                        }
                    }
                }

                #endregion

                #region User Information

                // The user step needs only the configuration upload flag. Any per-device user
                // limit would be applied inside the collector, which receives the capabilities
                // object.
                if ((clientSynchronizationCapabitlies?.DeviceSynchronizationOptions & DeviceSynchronizationOption.IsDeviceConfigurationUploadAllowed) == DeviceSynchronizationOption.IsDeviceConfigurationUploadAllowed)
                {
                    // Receives instrumentId, site information and capabilities. Any filtering by
                    // those values happens inside the collector.
                    var deviceUserResult = await this._deviceUserConfigurationCollectionService.GetAsync(instrumentId, siteAssignmentInformation, deviceConfigurationCapabilities, cancellationToken);

                    if (deviceUserResult.IsOperationSuccessful)
                    {
                        // On success the users are added without an emptiness check. On failure
                        // nothing is added and the sync continues without users or permissions.
                        dataExchangeResultSet.AddEntityRange(deviceUserResult.Entities);
                    }

                    // Permissions are only gathered when users loaded successfully, at least one
                    // exists and a platform is known. The platform selects which service resolves
                    // the device-specific permissions.
                    if (deviceUserResult.IsOperationSuccessful && deviceUserResult.Entities?.Any() == true && applicationPlatform != null)
                    {
                        // Users without a profile are skipped. Profile ids are de-duplicated
                        // because many users can share one profile.
                        var userProfileIds = deviceUserResult.Entities.Where(u => u.ProfileId.HasValue).Select(u => u.ProfileId.Value).Distinct().ToList();

                        // The platform value is the resolution key, so each platform maps to its
                        // own permission category service.
                        var profilePermissionCategoriesService = this._typeResolverService.Resolve<IProvideApplicationPlatformProfilePermissionCategoriesService>(applicationPlatform);

                        // Only the permissions reported as device specific are requested, so
                        // associations for any other permission are never loaded here.
                        var accessPermissionIds = profilePermissionCategoriesService.GetDeviceSpecificPermissions().Select(x => x.Id).ToList();

                        // The filter pairs the de-duplicated profile ids with the permission ids.
                        // For example, users with profiles A, A, B and none give UserProfileIds
                        // [A, B].
                        var profileAccessPermissionAssociations = await this._loadProfileAccessPermissionsService.LoadByFilterAsync(new DtoAccessPermissionLoadFilter()
                        {
                            UserProfileIds = userProfileIds,
                            AccessPermissionIds = accessPermissionIds
                        },
                            cancellationToken);

                        // A null result from the loader becomes null here, and the "?.Any() ==
                        // true" check treats it like an empty list.
                        var permissionAssociations = profileAccessPermissionAssociations?.ToList();

                        if (permissionAssociations?.Any() == true)
                        {
                            dataExchangeResultSet.AddEntityRange(permissionAssociations);
                        }
                    }
                }

                #endregion

                #region Facilities and Location Types

                if ((clientSynchronizationCapabitlies?.DeviceSynchronizationOptions & DeviceSynchronizationOption.IsDeviceConfigurationUploadAllowed) == DeviceSynchronizationOption.IsDeviceConfigurationUploadAllowed)
                {
                    // The client is passed through alongside the instrument, site and
                    // capabilities.
                    var deviceFacilityAndLocationTypeResult = await this._deviceFacilityAndLocationTypeConfigurationCollectionService.GetAsync(client, instrumentId, siteAssignmentInformation, deviceConfigurationCapabilities, cancellationToken);

                    // Requires both a successful result and a non-null, non-empty entity list.
                    if (deviceFacilityAndLocationTypeResult.IsOperationSuccessful && deviceFacilityAndLocationTypeResult.Entities?.Any() == true)
                    {
                        dataExchangeResultSet.AddEntityRange(deviceFacilityAndLocationTypeResult.Entities);
                    }
                }

                #endregion

                #region Instrument

                if ((clientSynchronizationCapabitlies?.DeviceSynchronizationOptions & DeviceSynchronizationOption.IsDeviceConfigurationUploadAllowed) == DeviceSynchronizationOption.IsDeviceConfigurationUploadAllowed)
                {
                    if (instrumentId != null)
                    {
                        // The filter targets a single instrument id, so only the first match is
                        // sent. No entry is added when none is found.
                        var instrumentEnumerable = await this._loadInstrumentListService.LoadInstrumentsAsync(new DtoInstrumentLoadFilter() { InstrumentId = instrumentId.Value }, cancellationToken);

                        // A null enumerable gives null here, so nothing is added.
                        var instrument = instrumentEnumerable?.FirstOrDefault();

                        if (instrument != null)
                        {
                            dataExchangeResultSet.AddEntity(instrument);
                        }
                    }
                }

                #endregion

                #region Algo Common Settings

                // manufacturerInformation.DeviceType is read here and in the QScreen section
                // whenever the configuration upload flag is set.
                if ((clientSynchronizationCapabitlies?.DeviceSynchronizationOptions & DeviceSynchronizationOption.IsDeviceConfigurationUploadAllowed) == DeviceSynchronizationOption.IsDeviceConfigurationUploadAllowed)
                {
                    // Algo common settings are sent only to Algo5 devices, and QScreen settings
                    // below only to QScreenPro. Any other device type receives neither.
                    if (manufacturerInformation.DeviceType == (int)InstrumentTypes.Algo7I)
                    {
                        // Reached only when DeviceType equals InstrumentTypes.Algo7I cast to int.
                        // A null load result adds nothing.
                        var algoCommonSettings = this._algoCommonSettingsLoadService.Load();

                        if (algoCommonSettings != null)
                        {
                            dataExchangeResultSet.AddEntity(algoCommonSettings);
                        }
                    }
                }

                #endregion

                #region QScreen Configuration Settings

                if ((clientSynchronizationCapabitlies?.DeviceSynchronizationOptions & DeviceSynchronizationOption.IsDeviceConfigurationUploadAllowed) == DeviceSynchronizationOption.IsDeviceConfigurationUploadAllowed)
                {
                    if (manufacturerInformation.DeviceType == (int)InstrumentTypes.QScreen)
                    {
                        // Reached only when DeviceType equals InstrumentTypes.QScreen cast to int.
                        // A null load result adds nothing.
                        var qScreenConfigurationSettings = this._qScreenConfigurationLoadService.Load();

                        if (qScreenConfigurationSettings != null)
                        {
                            dataExchangeResultSet.AddEntity(qScreenConfigurationSettings);
                        }
                    }
                }

                #endregion

                #region Common Device Configurations                

                // Gated by the configuration upload flag and by whether a service is registered
                // under the tracking system configuration id. The same key selected the device
                // patients service earlier.
                if ((clientSynchronizationCapabitlies?.DeviceSynchronizationOptions & DeviceSynchronizationOption.IsDeviceConfigurationUploadAllowed) == DeviceSynchronizationOption.IsDeviceConfigurationUploadAllowed &&
                    this._typeResolverService.IsResolvable<IProvideCommonDeviceConfigurationService>(trackingSystemConfiguration.TrackingSystemConfigurationId))
                {
                    var deviceConfigurationService = this._typeResolverService.Resolve<IProvideCommonDeviceConfigurationService>(trackingSystemConfiguration.TrackingSystemConfigurationId);

                    // manufacturerInformation is passed to the resolved service. The
                    // null-conditional tolerates a null resolve result and leaves the settings
                    // null.
                    var commonDeviceConfigurationSettings = deviceConfigurationService?.Get(manufacturerInformation);

                    if (commonDeviceConfigurationSettings != null)
                    {
                        dataExchangeResultSet.AddEntity(commonDeviceConfigurationSettings);
                    }
                }

                #endregion

                #region Race Types

                // Race types need a positive MaxRaceTypes, the configuration upload flag and at
                // least one localization. MaxRaceTypes does not cap how many are added.
                if (deviceConfigurationCapabilities.MaxRaceTypes > 0)
                {
                    if ((clientSynchronizationCapabitlies?.DeviceSynchronizationOptions & DeviceSynchronizationOption.IsDeviceConfigurationUploadAllowed) == DeviceSynchronizationOption.IsDeviceConfigurationUploadAllowed &&
                        localizations?.Any() == true)
                    {
                        // Only active race types are loaded.
                        var loadRaceTypesResult = await this._loadRaceTypesService.LoadAsync(isActive: true, cancellationToken);

                        var usedRaceTypesResults = loadRaceTypesResult.ToList();

                        if (usedRaceTypesResults.Any())
                        {
                            dataExchangeResultSet.AddEntityRange(usedRaceTypesResults);
                        }
                    }
                }

                #endregion

                #region Instrument Measurement Presets

                // Presets need the configuration upload flag, then at least one positive per-type
                // limit.
                if ((clientSynchronizationCapabitlies?.DeviceSynchronizationOptions & DeviceSynchronizationOption.IsDeviceConfigurationUploadAllowed) == DeviceSynchronizationOption.IsDeviceConfigurationUploadAllowed)
                {
                    // Presets are loaded only if at least one per-type limit is positive. Each
                    // type is then capped by its own limit and also gated by its feature flag.
                    if (deviceConfigurationCapabilities.MaxAbrPresets > 0 ||
                        deviceConfigurationCapabilities.MaxAssrPresets > 0 ||
                        deviceConfigurationCapabilities.MaxAepsPresets > 0 ||
                        deviceConfigurationCapabilities.MaxDpoaePresets > 0)
                    {
                        // Collects the per-type selections in the fixed order ABR, ASSR, AEPs,
                        // DPOAE before the final sort and total cap.
                        var devicePresets = new List<InstrumentMeasurementPreset>();

                        // Every preset is loaded. Filtering by active flag, type and feature
                        // happens in memory below.
                        var loadPresetsResult = await this._loadInstrumentMeasurementPresetListService.LoadAsync(cancellationToken);

                        // Only active presets are used. Null entries are dropped by the
                        // null-conditional check.
                        var activatedPresets = loadPresetsResult.Where(p => p?.IsActive == true).ToList();

                        #region ABR Presets                        

                        // With ABR screening disabled, ABR presets are dropped even when
                        // MaxAbrPresets is positive.
                        if (featureConfiguration.IsAbrScreeningEnabled)
                        {
                            // Take caps the count per type. For example, with 7 active ABR presets
                            // and MaxAbrPresets = 3, the first 3 in load order are kept. A limit
                            // of zero or less yields none.
                            var abrDevicePresets = activatedPresets.Where(p => p.PresetTypeId == Signatures.InstrumentMeasurementPresetAbr).Take(deviceConfigurationCapabilities.MaxAbrPresets).ToList();

                            if (abrDevicePresets != null && abrDevicePresets.Any())
                            {
                                devicePresets.AddRange(abrDevicePresets);
                            }
                        }

                        #endregion

                        #region ASSR Presets

                        if (featureConfiguration.IsAssrScreeningEnabled)
                        {
                            // Take returns fewer items when fewer exist. For example, 2 active
                            // ASSR presets with MaxAssrPresets 5 keeps both.
                            var assrDevicePresets = activatedPresets.Where(p => p.PresetTypeId == Signatures.InstrumentMeasurementPresetAssr).Take(deviceConfigurationCapabilities.MaxAssrPresets).ToList();

                            if (assrDevicePresets != null && assrDevicePresets.Any())
                            {
                                devicePresets.AddRange(assrDevicePresets);
                            }
                        }

                        #endregion

                        #region AEPs Presets

                        if (featureConfiguration.IsAepsEnabled)
                        {
                            // Same pattern, keyed by the AEPs preset type, capped by
                            // MaxAepsPresets and gated by IsAepsEnabled.
                            var aepDevicePresets = activatedPresets.Where(p => p.PresetTypeId == Signatures.InstrumentMeasurementPresetAeps).Take(deviceConfigurationCapabilities.MaxAepsPresets).ToList();

                            if (aepDevicePresets != null && aepDevicePresets.Any())
                            {
                                devicePresets.AddRange(aepDevicePresets);
                            }
                        }

                        #endregion

                        #region DPOAE Presets

                        if (featureConfiguration.IsDpoaeScreeningEnabled)
                        {
                            // Per-type caps apply before the name sort, so which presets survive
                            // each cap depends on load order, not on name.
                            var dpoaeDevicePresets = activatedPresets.Where(p => p.PresetTypeId == Signatures.InstrumentMeasurementPresetDpoae).Take(deviceConfigurationCapabilities.MaxDpoaePresets).ToList();

                            if (dpoaeDevicePresets != null && dpoaeDevicePresets.Any())
                            {
                                devicePresets.AddRange(dpoaeDevicePresets);
                            }
                        }

                        #endregion

                        // The combined list is ordered by name and then capped again by the total
                        // limit. For example, 3 ABR plus 4 DPOAE presets with MaxTotalPresets = 5
                        // keep the first 5 by name, so one type can push out the other.
                        var deviceFilteredPresets = devicePresets.OrderBy(p => p.Name).Take(deviceConfigurationCapabilities.MaxTotalPresets).ToList();

                        // OrderBy is a stable sort, so presets with equal names keep their
                        // collection order. A MaxTotalPresets of zero or less leaves this list
                        // empty, so nothing is added.
                        if (deviceFilteredPresets.Any())
                        {
                            dataExchangeResultSet.AddEntityRange(deviceFilteredPresets);
                        }
                    }
                }

                #endregion

                #region User Manager/Lock

                // The user management configuration is sent only when the device supports user
                // lock and the client requested the UserLock option.
                if (deviceConfigurationCapabilities.SupportsUserLock && (clientSynchronizationCapabitlies?.DeviceSynchronizationOptions & DeviceSynchronizationOption.IsLockUsersSupported) == DeviceSynchronizationOption.IsLockUsersSupported)
                {
                    // Load may return null, in which case no user management entry is added even
                    // though both conditions held.
                    var userManagementConfiguration = this._loadUserManagementConfigurationService.Load();

                    if (userManagementConfiguration != null)
                    {
                        dataExchangeResultSet.AddEntity(userManagementConfiguration);
                    }
                }

                #endregion

                // Commit is reached only when every step succeeded. Any exception skips it and
                // goes to Rollback instead.
                databaseStoreService.Commit();
            }
            catch (DataStoreException)
            {
                // Rolls back the transaction opened before the first load. This exception is
                // neither rethrown nor logged at error level.
                databaseStoreService.Rollback();

                // The caller gets an unsuccessful result carrying DataStoreLoadFailure and no
                // entity, so the partly built set is never returned.
                return new DtoBusinessResultEntity<IDataExchangeResultSet>(isOperationSuccessful: false, messageId: InstrumentManagementMessageIds.DataStoreLoadFailure);
            }
            catch (Exception ex)
            {
                // Any other exception also rolls back. That includes a null dereference of
                // deviceConfigurationCapabilities or manufacturerInformation, and an
                // OperationCanceledException thrown by a load.
                databaseStoreService.Rollback();

                // Logged before the rethrow, so the failure is recorded whatever the caller does
                // with the exception.
                this._logger.Error(ex, "Failure while getting device configuration.");

                // "throw;" rethrows the same exception with its original stack trace.
                throw;
            }
            finally
            {
                // Timing is logged on success, on the invalid-result path and on rethrow alike.
                stopWatch.Stop();

                // N0 formats the value with group separators and no decimals in the current
                // culture. For example, 1234 becomes "1,234 ms" under an English culture.
                this._logger.Debug($"Device configuration acquisition took {stopWatch.ElapsedMilliseconds:N0} ms");
            }

            // Reached only after Commit. The set holds whatever sections passed their gates, which
            // may be just the patient management and tracking configurations.
            return new DtoBusinessResultEntity<IDataExchangeResultSet>(isOperationSuccessful: true, dataExchangeResultSet);
        }
    }
}
