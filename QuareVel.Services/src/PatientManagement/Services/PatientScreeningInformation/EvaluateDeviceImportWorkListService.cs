/*
 * Reconciles a device's imported worklist with the stored patient screening records, inside one
 * data-store transaction. EvaluateAsync reads the client's worklist capability and the configured
 * auto-removal rule. It then collects patient ids and screening records from the import, loads the
 * stored records for those ids, and hands everything to EvaluateWorkListStateAsync. That loop
 * merges each patient's stored and device records through the migration service, may apply the
 * auto-removal rule against the patient's audiology tests, and saves the outcome as an update or
 * as a new record. Each save's success is folded into one flag, which becomes the boolean in the
 * returned result.
 */
using JetBrains.Annotations;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.DataExchange.Model.DataExchangeResultSets;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Dto;
using QuareVel.Dto.PatientManagement;
using QuareVel.InstrumentManagement.Contracts.Model;
using QuareVel.InstrumentManagement.Model;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.Migration;
using QuareVel.PatientManagement.Contracts.Services.PatientAudiologyTest;
using QuareVel.PatientManagement.Contracts.Services.PatientScreeningInformation;
using QuareVel.PatientManagement.Contracts.Services.WorkLists;
using QuareVel.PatientManagement.Model;
using QuareVel.UserManagement.Contracts.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.PatientManagement.Services.PatientScreeningInformation
{
    /// <summary>
    /// Keeps no state between calls: every field is set once in the constructor, and each
    /// EvaluateAsync call works only with the data passed in and what it loads.
    /// </summary>
    [UsedImplicitly]
    [PublicAPI]
    internal class EvaluateDeviceImportWorkListService : IEvaluateDeviceImportWorkListService
    {
        #region Fields

        private readonly ILogger _logger;

        /// <summary>
        /// Supplies the patient-and-tests data store whose transaction EvaluateAsync starts,
        /// commits or rolls back.
        /// </summary>
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

        /// <summary>
        /// Source of the current time. It is stamped on new off-list records and on auto-removals,
        /// and is sent when an update has no change timestamp.
        /// </summary>
        private readonly IProvideDateTimeInformation _dateTimeInformationService;

        /// <summary>
        /// Gives the user id stamped on an auto-removal; with no authentication information the id
        /// is null.
        /// </summary>
        private readonly IUserManagementSystemInformationService _currentUserLoginInformationService;

        private readonly ILoadPatientScreeningInformationService _loadPatientScreeningInformationService;

        private readonly ISavePatientScreeningInformationService _savePatientScreeningInformationService;

        private readonly IProvidePatientScreeningInformationFactoryService _patientScreeningInformationFactoryService;

        private readonly ILoadPatientAudiologyTestService _loadPatientAudiologyTestService;

        private readonly ILoadConfigurationService<DtoPatientManagementConfiguration> _patientManagementConfigurationLoadService;

        /// <summary>
        /// Merges a stored record with the device's record and reports whether importing the merged
        /// record is possible.
        /// </summary>
        private readonly IMigratePatientScreeningInformationService _patientScreeningMigrationService;

        #endregion

        #region Ctors

        /// <summary>
        /// Every dependency is required. The log factory is only used here to create the logger, so
        /// it is checked but not kept.
        /// </summary>
        public EvaluateDeviceImportWorkListService(
            ILogFactoryService logFactoryService,
            IProvideDataStoreFactoryService dataStoreFactoryService,
            IProvideDateTimeInformation dateTimeInformationService,
            IUserManagementSystemInformationService currentUserLoginInformationService,
            ILoadPatientScreeningInformationService loadPatientScreeningInformationService,
            ISavePatientScreeningInformationService savePatientScreeningInformationService,
            ILoadPatientAudiologyTestService loadPatientAudiologyTestService,
            ILoadConfigurationService<DtoPatientManagementConfiguration> patientManagementConfigurationLoadService,
            IMigratePatientScreeningInformationService patientScreeningMigrationService,
            IProvidePatientScreeningInformationFactoryService patientScreeningInformationFactoryService)
        {
            if (logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }
            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _dateTimeInformationService = dateTimeInformationService ?? throw new ArgumentNullException(nameof(dateTimeInformationService));
            _currentUserLoginInformationService = currentUserLoginInformationService ?? throw new ArgumentNullException(nameof(currentUserLoginInformationService));

            _loadPatientScreeningInformationService = loadPatientScreeningInformationService ??
                                                      throw new ArgumentNullException(nameof(loadPatientScreeningInformationService));
            _savePatientScreeningInformationService = savePatientScreeningInformationService ??
                                                      throw new ArgumentNullException(nameof(savePatientScreeningInformationService));
            _patientScreeningInformationFactoryService = patientScreeningInformationFactoryService ??
                                                         throw new ArgumentNullException(nameof(patientScreeningInformationFactoryService));

            _loadPatientAudiologyTestService = loadPatientAudiologyTestService ?? throw new ArgumentNullException(nameof(loadPatientAudiologyTestService));
            _patientManagementConfigurationLoadService = patientManagementConfigurationLoadService ??
                                                         throw new ArgumentNullException(nameof(patientManagementConfigurationLoadService));
            _patientScreeningMigrationService = patientScreeningMigrationService ?? throw new ArgumentNullException(nameof(patientScreeningMigrationService));
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        #endregion

        /// <summary>
        /// Returns a boolean result entity. It is true when the import holds no usable patient ids
        /// or every save succeeded, and false when loading fails, any save fails, or an exception
        /// is thrown. Only the exception path rolls back; every return from the try block commits,
        /// including the false ones. Cancellation raised inside the loop is caught like any other
        /// exception, so it yields false and a rollback rather than propagating.
        /// </summary>
        public async Task<DtoBusinessEntity> EvaluateAsync(IDataExchangeResultSet dataExchangeResultSet, IClient client, CancellationToken cancellationToken)
        {
            if (dataExchangeResultSet == null)
            {
                throw new ArgumentNullException(nameof(dataExchangeResultSet));
            }

            // The store is fetched before the try block, so a failure here is not caught, logged
            // or rolled back.
            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);
            // Stays true unless the catch block runs; the finally block uses it to choose between
            // commit and rollback.
            var isSuccessful = true;
            try
            {
                // The transaction starts before configuration and device data are read, so any
                // exception from this point on leads to a rollback.
                databaseStoreService.StartTransaction(null);

                var (deviceSupportsWorkListConcept, autoRemoveRule) = LoadConfigurationSettings(client);

                var (alienPatientIds, alienPatientScreeningInformationList) = LoadDeviceWorkListData(dataExchangeResultSet);
                // An import with no patient ids counts as success and changes nothing, though the
                // empty transaction is still committed.
                if (alienPatientIds == null || !alienPatientIds.Any())
                {
                    return new DtoBusinessResultEntity<bool>(true);
                }

                // A null device list is replaced by an empty one because
                // EvaluateWorkListStateAsync throws on null lists.
                alienPatientScreeningInformationList ??= new List<Model.PatientScreeningInformation>();

                // Only the patients named by the device are loaded. The stored list may lack some
                // of them, and the loop treats those as not stored yet.
                var (loadResult, existingPatientScreeningInformationList) = await LoadPatientScreeningInformationAsync(alienPatientIds, cancellationToken);
                if (!loadResult)
                {
                    return new DtoBusinessResultEntity<bool>(false);
                }

                var evaluateResult =
                    await EvaluateWorkListStateAsync(
                        deviceSupportsWorkListConcept,
                        autoRemoveRule,
                        alienPatientIds,
                        alienPatientScreeningInformationList,
                        existingPatientScreeningInformationList ?? new List<Model.PatientScreeningInformation>(),
                        cancellationToken);

                return new DtoBusinessResultEntity<bool>(evaluateResult);
            }
            catch (Exception e)
            {
                isSuccessful = false;
                // The exception is logged and swallowed, so the caller sees only a false result.
                _logger.Error(e, "Error evaluating device imported worklist data.");
                return new DtoBusinessResultEntity<bool>(false);
            }
            finally
            {
                if (isSuccessful)
                {
                    databaseStoreService.Commit();
                }
                else
                {
                    databaseStoreService.Rollback();
                }
            }
        }

        /// <summary>
        /// Walks the device's patient ids in order. For each one it finds the stored record and,
        /// when the device supports worklists, the device record, then takes one of several save
        /// paths. A failed save does not stop the loop: the remaining patients are still processed
        /// and false is returned at the end. Duplicate ids are processed once per occurrence, and
        /// FirstOrDefault picks the first matching record.
        /// </summary>
        private async Task<bool> EvaluateWorkListStateAsync(
            bool deviceSupportsWorkListConcept,
            TodoListAutoremovalRule autoRemoveRule,
            List<Guid> devicePatientIds,
            List<Model.PatientScreeningInformation> devicePatientScreeningInformationList,
            List<Model.PatientScreeningInformation> existingPatientScreeningInformationList,
            CancellationToken cancellationToken)
        {
            if (devicePatientIds == null)
            {
                throw new ArgumentNullException(nameof(devicePatientIds));
            }
            if (devicePatientScreeningInformationList == null)
            {
                throw new ArgumentNullException(nameof(devicePatientScreeningInformationList));
            }
            if (existingPatientScreeningInformationList == null)
            {
                throw new ArgumentNullException(nameof(existingPatientScreeningInformationList));
            }

            var isImportSucceful = true;
            foreach (var alienPatientId in devicePatientIds)
            {
                // Checked once per patient, so cancellation takes effect between patients, not in
                // the middle of a save.
                cancellationToken.ThrowIfCancellationRequested();

                var existingPatientScreeningInformation = existingPatientScreeningInformationList.FirstOrDefault(x => x != null && x.Id == alienPatientId);
                // When the device lacks the worklist concept, its records are ignored and the
                // migration sees only the stored record.
                var devicePatientScreeningInformation = deviceSupportsWorkListConcept
                    ? devicePatientScreeningInformationList.FirstOrDefault(x => x != null && x.Id == alienPatientId)
                    : null;

                var isExistingPatientScreeningInformationAvailable = existingPatientScreeningInformation != null;
                var isDevicePatientScreeningInformationAvailable = devicePatientScreeningInformation != null;
                // The patient is known neither in storage nor from the device, so an off-list
                // record with an Unknown reason is added for them.
                if (!isExistingPatientScreeningInformationAvailable && !isDevicePatientScreeningInformationAvailable)
                {
                    var newPatientScreeningInformation = _patientScreeningInformationFactoryService.Create(alienPatientId);
                    newPatientScreeningInformation.IsOnWorkingList = false;
                    newPatientScreeningInformation.WorkListChangeTimestamp = _dateTimeInformationService.Now;
                    newPatientScreeningInformation.WorkListRemovalReason = (int)PatientWorkListState.Unknown;

                    // No stored record exists here, so the save goes through the add path.
                    var (isSuccessful, _) = await SavePatientScreeningInformationAsync(
                        newPatientScreeningInformation,
                        isExistingPatientScreeningInformationAvailable,
                        cancellationToken);
                    // A failed save keeps the flag false, so a later success cannot replace it.
                    isImportSucceful &= isSuccessful;
                    continue;
                }

                // Reached when at least one of the two records exists; the migration builds the
                // merged record and decides whether it may be imported.
                var migrationResult = _patientScreeningMigrationService.MigrateWorkListStatus(existingPatientScreeningInformation, devicePatientScreeningInformation);
                if (autoRemoveRule != TodoListAutoremovalRule.AutoRemoveNone &&
                    migrationResult.Result.isImportPossible &&
                    migrationResult.Result.patientScreeningInformation?.WorkListRemovalReason != (int)PatientWorkListState.RemovedViaDeviceTodoList)
                {
                    if (migrationResult.Result.isImportPossible && migrationResult.Result.patientScreeningInformation != null)
                    {
                        // Records still on the list, or taken off earlier by device auto-removal,
                        // are checked against the patient's tests. Any other off-list record is
                        // saved as merged in the else branch.
                        if ((migrationResult.Result.patientScreeningInformation.IsOnWorkingList == false &&
                             migrationResult.Result.patientScreeningInformation.WorkListRemovalReason == (int)PatientWorkListState.RemovedViaDeviceAutoRemove) ||
                            migrationResult.Result.patientScreeningInformation.IsOnWorkingList == true)
                        {
                            // Tests are loaded per patient, and only when the rule may apply.
                            var patientTests = (await _loadPatientAudiologyTestService.LoadByPatientIdAsync(alienPatientId, cancellationToken)).ToList();
                            var isAutoRemovalApplied = EvaluatePatientOnWorkingListUsingAutoRemoval(
                                autoRemoveRule,
                                migrationResult.Result.patientScreeningInformation,
                                patientTests);
                            // The rule changed the record in place, so it is saved with its new
                            // off-list state and reason.
                            if (isAutoRemovalApplied)
                            {
                                var (isSuccessful, _) = await SavePatientScreeningInformationAsync(
                                    migrationResult.Result.patientScreeningInformation,
                                    isExistingPatientScreeningInformationAvailable,
                                    cancellationToken);
                                isImportSucceful &= isSuccessful;
                                continue;
                            }
                            else if (existingPatientScreeningInformation?.IsOnWorkingList != migrationResult.Result.patientScreeningInformation.IsOnWorkingList)
                            {
                                var (isSuccessful, _) = await SavePatientScreeningInformationAsync(
                                    migrationResult.Result.patientScreeningInformation,
                                    isExistingPatientScreeningInformationAvailable,
                                    cancellationToken);
                                isImportSucceful &= isSuccessful;
                                continue;
                            }
                        }
                        else
                        {
                            var (isSuccessful, _) = await SavePatientScreeningInformationAsync(
                                migrationResult.Result.patientScreeningInformation,
                                isExistingPatientScreeningInformationAvailable,
                                cancellationToken);
                            isImportSucceful &= isSuccessful;
                            continue;
                        }
                    }
                    else if (existingPatientScreeningInformation?.IsOnWorkingList == true)
                    {
                        var patientTests = (await _loadPatientAudiologyTestService.LoadByPatientIdAsync(alienPatientId, cancellationToken)).ToList();
                        var isAutoRemovalApplied = EvaluatePatientOnWorkingListUsingAutoRemoval(
                            autoRemoveRule,
                            existingPatientScreeningInformation,
                            patientTests);
                        if (isAutoRemovalApplied)
                        {
                            var (isSuccessful, _) = await SavePatientScreeningInformationAsync(
                                existingPatientScreeningInformation,
                                isExistingPatientScreeningInformationAvailable,
                                cancellationToken);
                            isImportSucceful &= isSuccessful;
                            continue;
                        }
                    }

                    // Any case above that neither removed the patient nor changed the on-list flag
                    // falls through to here and is skipped without saving.
                    continue;
                }

                if (migrationResult.Result.isImportPossible && migrationResult.Result.patientScreeningInformation != null)
                {
                    var (isSuccessful, _) = await SavePatientScreeningInformationAsync(
                        migrationResult.Result.patientScreeningInformation,
                        isExistingPatientScreeningInformationAvailable,
                        cancellationToken);
                    isImportSucceful &= isSuccessful;
                }
            }

            return isImportSucceful;
        }

        /// <summary>
        /// Applies the rule to a record in place. When GetEvaluatedWorkListState says the patient
        /// is removed, the record is marked off the list with the current time, the current user
        /// and the rule's reason, and true is returned so the caller saves that same record.
        /// Otherwise the record is left untouched and false is returned.
        /// </summary>
        private bool EvaluatePatientOnWorkingListUsingAutoRemoval(
            TodoListAutoremovalRule autoRemoveRule,
            Model.PatientScreeningInformation patientScreeningInformation,
            List<AudiologyTestInformation> tests)
        {
            if (patientScreeningInformation == null)
            {
                throw new ArgumentNullException(nameof(patientScreeningInformation));
            }

            var (isRemovalApplied, removalReason) = GetEvaluatedWorkListState(autoRemoveRule, patientScreeningInformation, tests);
            if (!isRemovalApplied)
            {
                patientScreeningInformation.IsOnWorkingList = false;
                patientScreeningInformation.WorkListChangeTimestamp = _dateTimeInformationService.Now;
                patientScreeningInformation.WorkListChangeUserId = _currentUserLoginInformationService.AuthenticationUserInformation?.UserId;
                patientScreeningInformation.WorkListRemovalReason = (int)removalReason;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Routes by isNew, which callers fill with whether a stored record exists. True sends only
        /// the worklist fields to UpdatePatientWorkListStatusAsync; false adds the whole record. On
        /// the update path a null on-list flag is sent as true and a null change timestamp as the
        /// current time, and the third value of the update result is dropped. Callers ignore the
        /// returned id.
        /// </summary>
        private async Task<(bool result, Guid? id)> SavePatientScreeningInformationAsync(
            Model.PatientScreeningInformation patientScreeningInformation,
            bool isNew,
            CancellationToken cancellationToken)
        {
            (bool isSuccessful, Guid? id) result;
            if (isNew)
            {
                var (isSuccessful, id, _) = await _savePatientScreeningInformationService.UpdatePatientWorkListStatusAsync(
                    patientScreeningInformation.Id,
                    patientScreeningInformation.IsOnWorkingList ?? true,
                    patientScreeningInformation.WorkListRemovalReason,
                    patientScreeningInformation.WorkListChangeTimestamp ?? _dateTimeInformationService.Now,
                    patientScreeningInformation.Modified,
                    cancellationToken);
                result = (isSuccessful, id);
            }
            else
            {
                result = await _savePatientScreeningInformationService.AddPatientScreeningInformationAsync(patientScreeningInformation, cancellationToken);
            }

            return result;
        }

        /// <summary>
        /// A failed load returns (false, null), which EvaluateAsync turns into a false result; a
        /// successful load copies the entities into a list.
        /// </summary>
        private async Task<(bool result, List<Model.PatientScreeningInformation> patientScreeningInformation)> LoadPatientScreeningInformationAsync(
            List<Guid> devicePatientIds,
            CancellationToken cancellationToken)
        {
            var readResult = await _loadPatientScreeningInformationService.LoadAsync(devicePatientIds, cancellationToken);
            if (!readResult.IsOperationSuccessful)
            {
                return (false, null);
            }

            return (true, readResult.Entities.ToList());
        }

        /// <summary>
        /// A client that is null or lacks the capabilities interface counts as not supporting
        /// worklists, and a missing patient-management section counts as no auto-removal.
        /// </summary>
        private (bool deviceSupportsWorkListConcept, TodoListAutoremovalRule autoRemoveRule) LoadConfigurationSettings(IClient client)
        {
            var deviceSupportsWorkListConcept = (client as IProvideDeviceConfigurationCapabilities)?.SupportsWorkListConcept ?? false;
            var autoRemoveRule = _patientManagementConfigurationLoadService.Load().PatientManagementConfiguration?.TodoAutoRemovalRule
                                 ?? TodoListAutoremovalRule.AutoRemoveNone;

            return (deviceSupportsWorkListConcept, autoRemoveRule);
        }

        private (List<Guid> alienPatientIds, List<Model.PatientScreeningInformation> alienPatientScreeningInformationList) LoadDeviceWorkListData(
            IDataExchangeResultSet dataExchangeResultSet)
        {
            // Patient entries without a patient, or with an empty id, are dropped; duplicates and
            // order are kept.
            var alienPatientIds = dataExchangeResultSet
                .GetEntities<DtoPatientInformation>()
                .Where(p => p.Patient != null && p.Patient.Id != Guid.Empty)
                .Select(p => p.Patient.Id)
                .ToList();
            // Screening records are taken unfiltered; null entries are skipped later by the lookup
            // in the loop.
            var alienPatientScreeningInformationList = dataExchangeResultSet.GetEntities<Model.PatientScreeningInformation>()
                                                                            .ToList();

            return (alienPatientIds, alienPatientScreeningInformationList);
        }

        /// <summary>
        /// A true first value leaves the patient as they are, so false means the patient is
        /// removed, with the second value as the reason. A patient already off the list returns
        /// (true, Unknown), so the rule leaves the off-list state and its reason as they are. The
        /// caller only writes the off-list state when the first value is false.
        /// </summary>
        private (bool isRemovalApplied, PatientWorkListState removalReason) GetEvaluatedWorkListState(
            TodoListAutoremovalRule autoRemoveRule,
            Model.PatientScreeningInformation patientScreeningInformation,
            List<AudiologyTestInformation> tests)
        {
            if (patientScreeningInformation.IsOnWorkingList == false)
            {
                return (true, PatientWorkListState.Unknown);
            }

            switch (autoRemoveRule)
            {
                case TodoListAutoremovalRule.AutoRemoveOneEarTested:
                {
                    // Any test at all counts, whatever its ear or result. One test yields removal
                    // with the one-ear-tested reason, and no tests leave the patient on the list.
                    var hasTests = tests.Any();
                    return !hasTests
                        ? (true, PatientWorkListState.Unknown)
                        : (false, PatientWorkListState.RemovedViaSoftwareUpdateRuleRemoveFromTodoOneEarTested);
                }
                case TodoListAutoremovalRule.AutoRemoveOneEarPass:
                {
                    // One test with Pass on either ear is enough, for example left Pass with any
                    // right result.
                    var hasAdjustmentTests = tests.Any(t => t.ELeftEarTestResult == AudiologyTestResult.Pass || t.ERightEarTestResult == AudiologyTestResult.Pass);
                    return !hasAdjustmentTests
                        ? (true, PatientWorkListState.Unknown)
                        : (false, PatientWorkListState.RemovedViaSoftwareUpdateRuleRemoveFromTodoOneEarPass);
                }
                case TodoListAutoremovalRule.AutoRemoveBothEarsTested:
                {
                    // The first flag covers tests on the left ear or both ears, and the second
                    // covers the right ear or both ears. So a single BothEars test, or one LeftEar
                    // test plus one RightEar test, removes the patient, while two LeftEar tests do
                    // not. Test results are not looked at.
                    var hasStatusPassed = tests.Any(t => t.ETestObject == TestObject.LeftEar || t.ETestObject == TestObject.BothEars);
                    var hasStatusCompleted = tests.Any(t => t.ETestObject == TestObject.RightEar || t.ETestObject == TestObject.BothEars);

                    return !(hasStatusPassed && hasStatusCompleted)
                        ? (true, PatientWorkListState.Unknown)
                        : (false, PatientWorkListState.RemovedViaSoftwareUpdateRuleRemoveFromTodoBothEarsTested);
                }
                // Removal needs at least one test whose left-ear result is Pass and at least one
                // whose right-ear result is Pass. These may be two different tests.
                case TodoListAutoremovalRule.AutoRemoveBothEarsPass:
                {
                    var hasStatusPassedLeft = tests.Any(t => t.ELeftEarTestResult == AudiologyTestResult.Pass);
                    var hasStatusPassedRight = tests.Any(t => t.ERightEarTestResult == AudiologyTestResult.Pass);

                    return !(hasStatusPassedLeft && hasStatusPassedRight)
                        ? (true, PatientWorkListState.Unknown)
                        : (false, PatientWorkListState.RemovedViaSoftwareUpdateRuleRemoveFromTodoBothEarsPass);
                }
                // Any other rule, including AutoRemoveNone, never removes. IsOnWorkingList is true
                // or null here, since false returned above, so the first value is always true and
                // the caller does not use the stored reason passed back.
                default:
                    return (patientScreeningInformation.IsOnWorkingList ?? true, (PatientWorkListState)patientScreeningInformation.WorkListRemovalReason);
            }
        }
    }
}
