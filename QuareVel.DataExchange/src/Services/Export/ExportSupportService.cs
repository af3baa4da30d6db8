/*
 * Loads the records to export inside a transaction on the patient-and-test data store, and records
 * the export times of patients and tests. RetrieveExportDataAsync branches on the export
 * signature. For OZ7 it calls the OZ7 data-access loader, and for every other signature it hands
 * off to one of three loader services chosen by the selection. Both branches start a transaction
 * on the same store, commit it when no exception is thrown and roll it back when one is. Each
 * branch returns a result carrying a success flag and the loaded entities cast to T.
 * MarkAsExported passes the time maps straight to the tracking service and opens no transaction.
 */
using QuareVel.DataAccessLayer.Contracts.DataExchangeManagement.Services.Oz7;
using QuareVel.DataExchange.Contracts.Services.Export;
using QuareVel.DataExchange.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Dto.DataExchange;
using QuareVel.Dto.DataExchange.Oz7;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.DataExchange;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataExchange.Services.Export
{
    /// <summary>
    /// Holds no mutable state of its own; every field is a readonly reference set once in the
    /// constructor.
    /// </summary>
    internal class ExportSupportService : IExportSupporter
    {
        readonly ILogger _logger;
        readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        readonly ITrackExportedPatientAndTestsService _trackExportedPatientAndTestsService;
        /// <summary>
        /// Used only by the OZ7 branch of RetrieveExportDataAsync; the three loaders below serve
        /// every other signature.
        /// </summary>
        readonly ILoadOz7ExportDataAccessService _loadO7ExportDataService;
        readonly ILoadAllExportPatientsAndTestsService _loadAllExportPatientAndTestsService;
        readonly ILoadChangedExportPatientsAndTestsService _loadChangedExportPatientAndTestsService;
        readonly ILoadSelectedExportPatientsAndTestsService _loadSelectedExportPatientsService;

        /// <summary>
        /// Read only in the OZ7 selected-patients case.
        /// </summary>
        readonly IProvideSelectedPatientIdsService _selectedPatientIdsProviderService;

        public ExportSupportService(ILogFactoryService logFactoryService,
                                    IProvideDataStoreFactoryService dataStoreFactoryService,
                                    ITrackExportedPatientAndTestsService trackExportedPatientAndTestsService,
                                    IProvideSelectedPatientIdsService selectedPatientIdsProviderService,
                                    ILoadOz7ExportDataAccessService loadO7ExportDataService,
                                    ILoadAllExportPatientsAndTestsService loadAllExportPatientAndTestsService,
                                    ILoadChangedExportPatientsAndTestsService loadChangedExportPatientAndTestsService,
                                    ILoadSelectedExportPatientsAndTestsService loadSelectedExportPatientsService)
        {
            // The log factory is checked with an explicit if because it is not stored; it is used
            // only to create the logger at the end.
            if (logFactoryService == null)
                throw new ArgumentNullException(nameof(logFactoryService));
            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _selectedPatientIdsProviderService = selectedPatientIdsProviderService ?? throw new ArgumentNullException(nameof(selectedPatientIdsProviderService));
            _trackExportedPatientAndTestsService = trackExportedPatientAndTestsService ?? throw new ArgumentNullException(nameof(trackExportedPatientAndTestsService));
            _loadO7ExportDataService = loadO7ExportDataService ?? throw new ArgumentNullException(nameof(loadO7ExportDataService));
            _loadAllExportPatientAndTestsService = loadAllExportPatientAndTestsService ?? throw new ArgumentNullException(nameof(loadAllExportPatientAndTestsService));
            _loadChangedExportPatientAndTestsService = loadChangedExportPatientAndTestsService ?? throw new ArgumentNullException(nameof(loadChangedExportPatientAndTestsService));
            _loadSelectedExportPatientsService = loadSelectedExportPatientsService ?? throw new ArgumentNullException(nameof(loadSelectedExportPatientsService));

            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        /// <summary>
        /// Loads the records to export within a transaction on the patient and test data store,
        /// committing on success and rolling back on an exception.
        /// </summary>
        public async Task<DataExchangeResultEntities<T>> RetrieveExportDataAsync<T>(ExportCharacteristics exportCharacteristics, ExportSelection exportSelection, CancellationToken cancellationToken) where T : class, new()
        {
            // This call sits outside both try blocks, so a failure here reaches the caller as an
            // exception instead of a failed result.
            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(Signatures.DataStorePatientAndTests);

            //OZ7
            if (exportCharacteristics.Signature == Signatures.DataExchangeOz7)
            {
                try
                {
                    // Starting the transaction inside try means an exception from StartTransaction
                    // also leads to Rollback and a failed result.
                    databaseStoreService.StartTransaction();

                    // Stays null when the selection matches none of the branches below.
                    IEnumerable<DtoOz7ExportData>? rs = null;
                    if (exportSelection == ExportSelection.AllPatientsAndTests)
                    {
                        rs = await _loadO7ExportDataService.GetAllTestsOfAllPatientsAsync(cancellationToken);
                    }
                    else if (exportSelection == ExportSelection.ChangedPatientsAndTests)
                    {
                        // Changed selection is not supported for OZ7; the exception is caught
                        // below, the transaction rolled back and a failed result returned.
                        throw new NotSupportedException();
                    }
                    else if (exportSelection == ExportSelection.NewTests)
                    {
                        rs = await _loadO7ExportDataService.GetUnexportedTestsOfAllPatientsDataAsync(cancellationToken);
                    }
                    else if (exportSelection == ExportSelection.SelectedPatientsAndTests)
                    {
                        // The selected ids are copied into a list at this point, so later changes
                        // to the selection do not affect this load.
                        var selectedPatients = _selectedPatientIdsProviderService.PatientIds.ToList();
                        rs = await _loadO7ExportDataService.GetAllTestsOfSelectedPatientsAsync(selectedPatients, cancellationToken);
                    }

                    // Commit is reached only when every await above finished without throwing. Any
                    // exception, including a cancellation exception from a loader, skips it and
                    // goes to the catch.
                    databaseStoreService.Commit();

                    // The cast succeeds when T is DtoOz7ExportData or, through covariance, one of
                    // its base types. Otherwise, or when rs is still null, the caller gets a
                    // success with no entities.
                    return new DataExchangeResultEntities<T>(isOperationSuccessful: true, rs as IEnumerable<T> ?? Array.Empty<T>());
                }
                catch (Exception e)
                {
                    _logger.Error(e, "Failure while loading export data for O7.");
                    // Rollback runs after logging, so the error is recorded even if Rollback
                    // itself throws.
                    databaseStoreService.Rollback();
                    return new DataExchangeResultEntities<T>(isOperationSuccessful: false);
                }
            }

            // isGood keeps finally from committing after the catch has already rolled back; the
            // early returns in try still commit in finally.
            var isGood = true;
            try
            {
                // The non-OZ7 branch has its own transaction start because the OZ7 branch always
                // returns before reaching here.
                databaseStoreService.StartTransaction();

                if (exportSelection == ExportSelection.AllPatientsAndTests)
                {
                    // Each of the three selections follows the same pattern: load through its own
                    // service, then convert the result to T.
                    var dtoResult = await _loadAllExportPatientAndTestsService.GetAsync(exportCharacteristics, cancellationToken);
                    // A failed load comes back as a flag, not as an exception, so the catch is
                    // skipped and finally still commits before this failure result reaches the
                    // caller.
                    if (!dtoResult.IsOperationSuccessful)
                        return new DataExchangeResultEntities<T>(false);
                    // Entities of another type than T give an empty list with a success flag.
                    return new DataExchangeResultEntities<T>(isOperationSuccessful: true, dtoResult.Entities as IEnumerable<T> ?? new List<T>());
                }
                if (exportSelection == ExportSelection.SelectedPatientsAndTests)
                {
                    var dtoResult = await _loadSelectedExportPatientsService.GetAsync(exportCharacteristics, cancellationToken);
                    if (!dtoResult.IsOperationSuccessful)
                        return new DataExchangeResultEntities<T>(false);
                    return new DataExchangeResultEntities<T>(isOperationSuccessful: true, dtoResult.Entities as IEnumerable<T> ?? new List<T>());
                }
                // ChangedPatientsAndTests is handled here, unlike the OZ7 branch, where it throws.
                if (exportSelection == ExportSelection.ChangedPatientsAndTests)
                {
                    var dtoResult = await _loadChangedExportPatientAndTestsService.GetAsync(exportCharacteristics, cancellationToken);
                    if (!dtoResult.IsOperationSuccessful)
                        return new DataExchangeResultEntities<T>(false);
                    return new DataExchangeResultEntities<T>(isOperationSuccessful: true, dtoResult.Entities as IEnumerable<T> ?? new List<T>());
                }
            }
            catch (Exception e)
            {
                // Cleared before logging and rolling back, so finally skips Commit even if either
                // of those throws.
                isGood = false;
                _logger.Error(e, "Failure while loading export data for audble.");
                databaseStoreService.Rollback();
                return new DataExchangeResultEntities<T>(false);
            }
            finally
            {
                // Runs after the try's return value is computed, so the commit happens before the
                // caller sees the result.
                if (isGood)
                    databaseStoreService.Commit();
            }

            // Reached only for a selection not handled above, after finally has committed.
            return new DataExchangeResultEntities<T>(false);
        }

        /// <summary>
        /// Records the export times of patients and tests for this export signature, returning
        /// success and the message id from the tracking service.
        /// </summary>
        public (bool, Guid?) MarkAsExported(ExportCharacteristics exportCharacteristics, IReadOnlyDictionary<Guid, DateTime> patientMap, IReadOnlyDictionary<Guid, DateTime> testMap)
        {
            // The time maps are keyed by patient or test id and passed on without checks; the
            // signature decides which export the times are tracked for.
            var dtoResult = _trackExportedPatientAndTestsService.Track(exportCharacteristics.Signature, patientMap, testMap);

            // The tracking result's flag and message id are returned unchanged, so a failed track
            // reaches the caller only as false.
            return (dtoResult.IsOperationSuccessful, dtoResult.MessageId);
        }
    }
}
