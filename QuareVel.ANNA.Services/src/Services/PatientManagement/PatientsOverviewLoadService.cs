/*
 * Loads patient screening overview records for a set of patient ids and fills in the first and
 * last name of the user who last changed each record's work list entry. Both methods get two data
 * stores from the factory, start them, read through the overview data access service, look up
 * users, and then commit both stores. On a failure they roll both back and rethrow. Load reads
 * everything in one pass and returns a list. LoadAsync splits the ids into chunks, runs one
 * start/commit cycle per chunk, and yields each chunk's items after its commit, logging load and
 * delivery times.
 */
using QuareVel.ANNA.DataLayer.Contracts.Services.PatientManagement;
using QuareVel.ANNA.Dto.PatientManagement.Results;
using QuareVel.ANNA.Services.Contracts.PatientManagement;
using QuareVel.ANNA.Services.Model;
using QuareVel.DataAccessLayer.Contracts.UserManagement.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;

namespace QuareVel.ANNA.Services.Services.PatientManagement;

internal class PatientsOverviewLoadService : ILoadPatientsOverviewService
{
    /// <summary>
    /// Used by LoadAsync when the caller passes no chunk size.
    /// </summary>
    private const int DefaultReadingChunkSize = 500;

    public PatientsOverviewLoadService(
        ILogFactoryService logFactoryService,
        IProvideDataStoreFactoryService dataStoreFactoryService,
        IProvidePatientScreeningOverviewDataAccessService patientScreeningOverviewDataAccessService,
        ILoadSingleUserDataAccessService loadSingleUserDataAccessService)
    {
        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService)); ;
        _patientScreeningOverviewDataAccessService = patientScreeningOverviewDataAccessService ?? throw new ArgumentNullException(nameof(patientScreeningOverviewDataAccessService)); ;
        _loadSingleUserDataAccessService = loadSingleUserDataAccessService ?? throw new ArgumentNullException(nameof(loadSingleUserDataAccessService));
        _logger = (logFactoryService ?? throw new ArgumentNullException(nameof(logFactoryService))).Create(Constants.LoggerName);
    }

    /// <summary>
    /// An empty set still starts and commits both stores and returns an empty list. A null set
    /// makes Any throw inside the try, so both stores are rolled back first.
    /// </summary>
    public IEnumerable<DtoPatientScreeningOverview> Load(HashSet<Guid> patientIds)
    {
        var result = new List<DtoPatientScreeningOverview>();

        // A missing patient store throws before any store is started. The configuration store gets
        // no such check here.
        var patientsAndTestsDataStore = _dataStoreFactoryService.Get(Signatures.DataStorePatientAndTests) ?? throw new InvalidOperationException($"Undefined data store for \"{Signatures.DataStorePatientAndTests}\"");
        var configurationDataStore = _dataStoreFactoryService.Get<IProvideDataStoreService>(Signatures.DataStoreConfigurations);

        try
        {
            patientsAndTestsDataStore.Start();
            configurationDataStore.Start();

            if (patientIds.Any())
            {
                //Load all patients from db with their relevant data
                result = _patientScreeningOverviewDataAccessService.Get(patientIds.ToArray()).ToList();

                foreach (var item in result)
                {
                    // Null items and null or empty user ids are skipped. Each remaining item costs
                    // one user lookup, even when several items share the same user.
                    if (item?.WorkListChangeUserId is not null && item.WorkListChangeUserId != Guid.Empty)
                    {
                        var userInfo = _loadSingleUserDataAccessService.LoadUserById(item.WorkListChangeUserId.Value);
                        item.WorkListChangeUserFirstName = userInfo.Forename;
                        item.WorkListChangeUserLastName = userInfo.Surname;
                    }
                }
            }

            patientsAndTestsDataStore.Commit();
            configurationDataStore.Commit();

        }
        catch (Exception)
        {
            // Both stores are rolled back and the original exception is rethrown unchanged.
            patientsAndTestsDataStore?.Rollback();
            configurationDataStore.Rollback();
            throw;
        }

        return result;
    }

    /// <summary>
    /// This is an async iterator, so nothing here runs, including the store lookup and the null
    /// check, until the caller starts enumerating.
    /// </summary>
    public async IAsyncEnumerable<DtoPatientScreeningOverview> LoadAsync(HashSet<Guid> patientIds, int? chunkSize, [EnumeratorCancellation] CancellationToken cancellationToken)
    {
        var readingChunkSize = chunkSize ?? DefaultReadingChunkSize;
        _logger.Debug($"Start loading {patientIds.Count:N0} in chunks of {readingChunkSize}");

        var stopwatch = new Stopwatch();
        stopwatch.Start();

        var patientsAndTestsDataStore = _dataStoreFactoryService.Get(Signatures.DataStorePatientAndTests);
        var configurationDataStore = _dataStoreFactoryService.Get<IProvideDataStoreService>(Signatures.DataStoreConfigurations);
        if (patientsAndTestsDataStore is null)
        {
            throw new InvalidOperationException($"Undefined data store for \"{Signatures.DataStorePatientAndTests}\"");
        }

        if (patientIds.Any())
        {
            var deliveryStopwatch = new Stopwatch();
            int chunkCount = 0;
            var totalPatients = patientIds.Count;

            // With 1,200 ids and a chunk size of 500, offsets are 0, 500 and 1000, and chunk sizes
            // are 500, 500 and 200.
            for (int offset = 0; offset < totalPatients; offset += readingChunkSize)
            {
                chunkCount++;
                deliveryStopwatch.Start();
                var currentChunkSize = Math.Min(readingChunkSize, totalPatients - offset);
                // Skip walks the set from its start again for every chunk, so chunks only line up
                // while the set is not modified during enumeration.
                var patientIdChunk = patientIds.Skip(offset).Take(currentChunkSize).ToArray();

                _logger.Debug($"Loading chunk range {offset}-{offset + currentChunkSize} of {totalPatients}");

                List<DtoPatientScreeningOverview>? results;
                try
                {
                    _logger.Debug("Starting patients and tests data store");
                    // Each chunk gets its own start/commit cycle. Both stores are committed before
                    // any item is yielded, so no cycle stays open while the consumer works.
                    patientsAndTestsDataStore.Start();
                    configurationDataStore.Start();

                    _logger.Debug("Loading dto patient screening overviews from DB");
                    var enumerableResults = await _patientScreeningOverviewDataAccessService.GetAsync(patientIdChunk, cancellationToken);
                    results = enumerableResults.ToList();

                    foreach (var item in results)
                    {
                        // Unlike Load, an empty id is still looked up, and a user that is not
                        // found leaves both name fields null.
                        if (item.WorkListChangeUserId is not null)
                        {
                            var userInfo = await _loadSingleUserDataAccessService.LoadUserByIdAsync(item.WorkListChangeUserId.Value, cancellationToken);
                            item.WorkListChangeUserFirstName = userInfo?.Forename;
                            item.WorkListChangeUserLastName = userInfo?.Surname;
                        }
                    }

                    _logger.Debug($"Loaded {results.Count} dto patient screening overviews from DB");
                    _logger.Debug("Committing patients and tests data store");
                    patientsAndTestsDataStore.Commit();
                    configurationDataStore.Commit();
                }
                catch (OperationCanceledException ex)
                {
                    _logger.Debug(ex, "LoadAsync canceled");
                    patientsAndTestsDataStore.Rollback();
                    configurationDataStore.Rollback();
                    throw;
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Rolling back patients and tests data store");
                    patientsAndTestsDataStore.Rollback();
                    configurationDataStore.Rollback();
                    throw;
                }
                _logger.Debug($"Loading data for chunk {chunkCount:N0} took {deliveryStopwatch.ElapsedMilliseconds:N0} ms");
                // After this restart the stopwatch measures delivery, which includes the time the
                // consumer spends between yields.
                deliveryStopwatch.Restart();

                foreach (var patientScreeningOverview in results)
                {
                    // A null record is dropped and never reaches the consumer.
                    if (patientScreeningOverview is null)
                    {
                        continue;
                    }

                    // Cancellation is checked before each item, so a cancelled caller stops
                    // partway through a chunk whose stores are already committed.
                    cancellationToken.ThrowIfCancellationRequested();
                    yield return patientScreeningOverview;
                }

                _logger.Debug($"Delivering data for chunk {chunkCount:N0} took {deliveryStopwatch.ElapsedMilliseconds:N0} ms");
                deliveryStopwatch.Stop();
            }
        }

        // The total time covers loading plus all time spent by the consumer.
        stopwatch.Stop();
        _logger.Debug($"Finished loading {patientIds.Count:N0} in {stopwatch.ElapsedMilliseconds:N0} ms");
    }

    private readonly ILogger _logger;
    /// <summary>
    /// Data stores are fetched from this factory on every call rather than being held between
    /// calls.
    /// </summary>
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    private readonly IProvidePatientScreeningOverviewDataAccessService _patientScreeningOverviewDataAccessService;
    private readonly ILoadSingleUserDataAccessService _loadSingleUserDataAccessService;
}
