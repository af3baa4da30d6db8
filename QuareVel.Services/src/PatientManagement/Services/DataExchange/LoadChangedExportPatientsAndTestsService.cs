using QuareVel.Dto.DataExchange;
using QuareVel.Dto;
using QuareVel.DataExchange.Model;
using QuareVel.Logger.Contracts.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.DataExchange;
using QuareVel.DataExchangeManagement.Services;
using QuareVel.PatientManagement.Contracts.Services.DataExchange;
using System.Threading.Tasks;
using System.Threading;
using System;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.Dto.AudiologyTestManagement;

namespace QuareVel.PatientManagement.Services.DataExchange;

/// <summary>
/// Loads the export data of patients and tests that changed for a data exchange system.
/// </summary>
/// <seealso cref="ILoadChangedExportPatientsAndTestsService" />
internal class LoadChangedExportPatientsAndTestsService : ILoadChangedExportPatientsAndTestsService
{
    private readonly ILogger _logger;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    private readonly ILoadChangedPatientAndTestIdsDataAccessService _loadChangedPatientAndTestIdsDataAccessService;
    private readonly ILoadExportDataService _loadExportDataService;

    /// <summary>
    /// Initializes a new instance of the <see cref="LoadChangedExportPatientsAndTestsService"/> class.
    /// </summary>
    /// <param name="logFactoryService">The log factory service.</param>
    /// <param name="dataStoreFactoryService">The database store factory service.</param>
    /// <param name="loadChangedPatientAndTestIdsDataAccessService">The load changed patient and test ids data access service.</param>
    /// <param name="loadExportDataService">The load export data service.</param>
    /// <exception cref="ArgumentNullException"></exception>
    public LoadChangedExportPatientsAndTestsService(
        ILogFactoryService logFactoryService,
        IProvideDataStoreFactoryService dataStoreFactoryService, 
        ILoadChangedPatientAndTestIdsDataAccessService loadChangedPatientAndTestIdsDataAccessService, 
        ILoadExportDataService loadExportDataService)
    {
        // Checked explicitly because the factory is only used to create the logger and is not
        // stored in a field.
        if (logFactoryService == null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _loadChangedPatientAndTestIdsDataAccessService = loadChangedPatientAndTestIdsDataAccessService ?? throw new ArgumentNullException(nameof(loadChangedPatientAndTestIdsDataAccessService));
        _loadExportDataService = loadExportDataService ?? throw new ArgumentNullException(nameof(loadExportDataService));

        // The logger is created after all dependencies are validated, so construction never leaves
        // a partially initialized instance.
        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    #region ILoadChangedExportPatientsAndTestsService implementation

    /// <summary>
    /// Gets the changed patient export data.
    /// </summary>
    /// <param name="exportCharacteristics">The export characteristics.</param>
    /// <returns>Result containing all relevant change informations in DTO collection.</returns>
    /// <exception cref="ArgumentNullException">exportCharacteristics</exception>
    /// <exception cref="ArgumentOutOfRangeException">exportCharacteristics.Signature</exception>
    public DtoBusinessResultEntities<DtoExportPatientData> Get(ExportCharacteristics exportCharacteristics)
    {
        if (exportCharacteristics == null)
        {
            throw new ArgumentNullException(nameof(exportCharacteristics));
        }

        // An empty signature identifies no data exchange system, so it is rejected before any
        // store transaction is started.
        if (exportCharacteristics.Signature == Guid.Empty)
        {
            throw new ArgumentOutOfRangeException(nameof(exportCharacteristics.Signature));
        }

        var dataExchangeSystem = exportCharacteristics.Signature;
        // The store is fetched outside the try block, so a failure here propagates directly
        // without a rollback attempt.
        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);

        try
        {
            // The transaction spans the id lookup and the export data load, so both read the same
            // store state and a failure in either is rolled back together.
            databaseStoreService.StartTransaction(null);

            // Get change detection rules
            var changeDetectionRule = GetChangeDetectionRules(
                exportCharacteristics.RelevantData,
                exportCharacteristics.PatientParts,
                exportCharacteristics.TestParts);

            // Get ids
            var patientAndTestIds = _loadChangedPatientAndTestIdsDataAccessService.Load(dataExchangeSystem, changeDetectionRule);

            // Load export data
            var exportData = _loadExportDataService.Load(exportCharacteristics, patientAndTestIds);

            // Commit runs only after the export data is fully loaded; any exception before this
            // point goes to a catch block and is rolled back instead.
            databaseStoreService.Commit();

            // Return 
            return new DtoBusinessResultEntities<DtoExportPatientData>(true, default, exportData);
        }
        catch (DataStoreException dataStoreException)
        {
            // A store failure is turned into a failed result carrying DataStoreLoadFailure rather
            // than thrown, so callers have to check the success flag.
            databaseStoreService.Rollback();

            _logger.Error(dataStoreException, $"Data store failure while loading changed patients and tests for data exchange system \"{dataExchangeSystem}\".");
            return new DtoBusinessResultEntities<DtoExportPatientData>(false, PatientManagementMessageIds.DataStoreLoadFailure);
        }
        catch (Exception e)
        {
            // Any other exception is rolled back and logged, then rethrown unchanged with its
            // original stack trace.
            databaseStoreService.Rollback();

            _logger.Error(e, $"Failure while loading changed patients and tests for data exchange system \"{dataExchangeSystem}\".");
            throw;
        }
    }

    /// <summary>
    /// Gets the changed patient export data.
    /// </summary>
    /// <param name="exportCharacteristics">The export characteristics.</param>
    /// <param name="cancellationToken">The cancellation token which can be notified if the query should be cancelled.</param>
    /// <returns>Result containing all relevant change informations in DTO collection.</returns>
    /// <exception cref="ArgumentNullException">exportCharacteristics</exception>
    /// <exception cref="ArgumentOutOfRangeException">exportCharacteristics.Signature</exception>
    public async Task<DtoBusinessResultEntities<DtoExportPatientData>> GetAsync(ExportCharacteristics exportCharacteristics, CancellationToken cancellationToken)
    {
        if (exportCharacteristics == null)
        {
            throw new ArgumentNullException(nameof(exportCharacteristics));
        }

        // Same precondition as the synchronous version: no transaction is opened for an empty
        // system signature.
        if (exportCharacteristics.Signature == Guid.Empty)
        {
            throw new ArgumentOutOfRangeException(nameof(exportCharacteristics.Signature));
        }

        var dataExchangeSystem = exportCharacteristics.Signature;
        // Fetched before the try block; if this throws, no rollback or logging happens here.
        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);

        try
        {
            databaseStoreService.StartTransaction(null);

            // Get change detection rules
            var changeDetectionRule = GetChangeDetectionRules(
                exportCharacteristics.RelevantData, 
                exportCharacteristics.PatientParts, 
                exportCharacteristics.TestParts);

            // Get ids
            var patientAndTestIds = await _loadChangedPatientAndTestIdsDataAccessService.LoadAsync(dataExchangeSystem, changeDetectionRule, cancellationToken);

            // Load export data
            var exportData = await _loadExportDataService.LoadAsync(exportCharacteristics, patientAndTestIds, cancellationToken);

            // Commit runs only after both awaited loads complete; cancellation or any failure
            // before this lands in a catch block and rolls back.
            databaseStoreService.Commit();

            // Return 
            return new DtoBusinessResultEntities<DtoExportPatientData>(true, default, exportData);
        }
        catch (DataStoreException dataStoreException)
        {
            // Store failures, including those raised from the awaited loads, produce a failed
            // result with DataStoreLoadFailure instead of an exception.
            databaseStoreService.Rollback();

            _logger.Error(dataStoreException, $"Data store failure while loading changed patients and tests for data exchange system \"{dataExchangeSystem}\".");
            return new DtoBusinessResultEntities<DtoExportPatientData>(false, PatientManagementMessageIds.DataStoreLoadFailure);
        }
        catch (Exception e)
        {
            // Other exceptions, which may include cancellation raised through the token, are
            // rolled back, logged and rethrown to the caller.
            databaseStoreService.Rollback();

            _logger.Error(e, $"Failure while loading changed patients and tests for data exchange system \"{dataExchangeSystem}\".");
            throw;
        }
    }

    /// <summary>
    /// Gets the change detection rules.
    /// </summary>
    /// <param name="exportRelevantData">The export relevant data.</param>
    /// <param name="exportRelevantPatientParts">The export relevant patient parts.</param>
    /// <param name="exportRelevantTestParts">The export relevant test parts.</param>
    private static PatientAndTestChangeDetectionRule GetChangeDetectionRules(
        ExportRelevantData exportRelevantData,
        ExportRelevantPatientParts exportRelevantPatientParts,
        ExportRelevantTestParts exportRelevantTestParts)
    {
        // Starts empty; if RelevantData has none of NewPatients, ChangedPatients, NewTests or
        // ChangedTests, the rule stays None even when patient or test parts are set, because
        // those parts are only read inside the two blocks below.
        var changeDetectionRule = PatientAndTestChangeDetectionRule.None;

        if (exportRelevantData.HasFlag(ExportRelevantData.NewPatients) || exportRelevantData.HasFlag(ExportRelevantData.ChangedPatients))
        {
            if (exportRelevantData.HasFlag(ExportRelevantData.NewPatients))
            {
                changeDetectionRule |= PatientAndTestChangeDetectionRule.PatientNeverExported;
            }

            if (exportRelevantData.HasFlag(ExportRelevantData.ChangedPatients))
            {
                changeDetectionRule |= PatientAndTestChangeDetectionRule.PatientModificationIndicatesObjectChanged;
            }

            // Patient parts only add rules when new or changed patients are requested; with only
            // test data requested, these flags are ignored.
            if (exportRelevantPatientParts.HasFlag(ExportRelevantPatientParts.PatientContact))
            {
                changeDetectionRule |= PatientAndTestChangeDetectionRule.PatientProtocolContactPatientModificationIndicatesObjectChanged;
            }

            if (exportRelevantPatientParts.HasFlag(ExportRelevantPatientParts.PatientAddress))
            {
                changeDetectionRule |= PatientAndTestChangeDetectionRule.PatientProtocolContactAddressModificationIndicatesObjectChanged;
            }

            if (exportRelevantPatientParts.HasFlag(ExportRelevantPatientParts.MotherContact))
            {
                changeDetectionRule |= PatientAndTestChangeDetectionRule.MotherAssociationPatientModificationIndicatesObjectChanged;
            }

            if (exportRelevantPatientParts.HasFlag(ExportRelevantPatientParts.MotherAddress))
            {
                changeDetectionRule |= PatientAndTestChangeDetectionRule.MotherAssociationAddressModificationIndicatesObjectChanged;
            }

            if (exportRelevantPatientParts.HasFlag(ExportRelevantPatientParts.CaregiverContact))
            {
                changeDetectionRule |= PatientAndTestChangeDetectionRule.ReferenceCarerAssociationPatientModificationIndicatesObjectChanged;
            }

            if (exportRelevantPatientParts.HasFlag(ExportRelevantPatientParts.CaregiverAddress))
            {
                changeDetectionRule |= PatientAndTestChangeDetectionRule.ReferenceCarerAssociationAddressModificationIndicatesObjectChanged;
            }

            if (exportRelevantPatientParts.HasFlag(ExportRelevantPatientParts.RiskIndicatorAssociations))
            {
                changeDetectionRule |= PatientAndTestChangeDetectionRule.PatientRiskIndicationIndicatesObjectChanged;
            }

            // Free-text and predefined comments share one rule, so asking for either one detects
            // changes to both.
            if (exportRelevantPatientParts.HasFlag(ExportRelevantPatientParts.FreeTextComments) || exportRelevantPatientParts.HasFlag(ExportRelevantPatientParts.PredefinedCommentAssociations))
            {
                changeDetectionRule |= PatientAndTestChangeDetectionRule.PatientFreeCommentIndicatesObjectChanged;
            }
        }

        // Evaluated independently of the patient block, so a request for both patient and test
        // data combines the rules of both blocks into one value.
        if (exportRelevantData.HasFlag(ExportRelevantData.NewTests) || exportRelevantData.HasFlag(ExportRelevantData.ChangedTests))
        {
            if (exportRelevantData.HasFlag(ExportRelevantData.NewTests))
            {
                changeDetectionRule |= PatientAndTestChangeDetectionRule.AudiologyTestModificationIndicatesObjectChanged;
            }

            if (exportRelevantData.HasFlag(ExportRelevantData.ChangedTests))
            {
                changeDetectionRule |= PatientAndTestChangeDetectionRule.AudiologyTestModificationIndicatesObjectChangedAndExportable;
            }

            // Free-text and predefined test comments share one rule, so requesting either part
            // detects test comment changes.
            if (exportRelevantTestParts.HasFlag(ExportRelevantTestParts.FreeTextComments) || exportRelevantTestParts.HasFlag(ExportRelevantTestParts.PredefinedCommentAssociations))
            {
                changeDetectionRule |= PatientAndTestChangeDetectionRule.AudiologyTestFreeCommentIndicatesObjectChanged;
            }
        }

        return changeDetectionRule;
    }
    #endregion
}
