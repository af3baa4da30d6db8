/*
 * Runs the search for IDs of changed patients inside a transaction on the patient-and-tests data
 * store, in a blocking and an awaitable form that follow the same steps. Each call fetches the
 * store from the factory, starts a transaction, and lets the data-access service search with the
 * given date range and worklist flag. It then commits and wraps the IDs in a successful result. A
 * DataStoreException is rolled back and turned into an unsuccessful result with no values, while
 * any other exception is rolled back, logged and rethrown. Calls share only the injected services
 * and the logger.
 */
using System.Threading;
using System.Threading.Tasks;
using QuareVel.Logger.Contracts.Services;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Dto;
using QuareVel.ANNA.DataLayer.Contracts.Services.PatientManagement;
using QuareVel.ANNA.Services.Contracts.PatientManagement;
using QuareVel.ANNA.Services.Model;

namespace QuareVel.ANNA.Services.Services.PatientManagement
{
    internal class ChangedPatientsSearchService : ISearchChangedPatientsService
    {
        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        private readonly ISearchChangedPatientsDataAccessService _searchChangedPatientsDataAccessService;

        public ChangedPatientsSearchService(ILogFactoryService logFactoryService,
                                            IProvideDataStoreFactoryService dataStoreFactoryService,
                                            ISearchChangedPatientsDataAccessService searchChangedPatientsDataAccessService)
        {
            // The log factory is used only to create the logger below and is not kept, so it gets
            // its own null check instead of the ?? assignment used for the stored services.
            if (logFactoryService is null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }
            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _searchChangedPatientsDataAccessService = searchChangedPatientsDataAccessService ?? throw new ArgumentNullException(nameof(searchChangedPatientsDataAccessService));
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        public DtoBusinessResultValues<Guid> Search(DateTime? startDate, DateTime? endDate, bool includeWorkListPatients)
        {
            // The store is fetched before the try, so an exception from the factory leaves this
            // method without a rollback or a log entry.
            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(Signatures.DataStorePatientAndTests);
            try
            {
                // The transaction is opened before the search so that the search runs inside it
                // and ends in the Commit or Rollback below.
                databaseStoreService.StartTransaction(null);
                var results = _searchChangedPatientsDataAccessService.Search(startDate, endDate, includeWorkListPatients);
                databaseStoreService.Commit();
                return new DtoBusinessResultValues<Guid>(true, results);
            }
            catch (DataStoreException)
            {
                // Data store failures are neither logged nor rethrown; the caller sees only a
                // result flagged false with no IDs.
                databaseStoreService.Rollback();
                return new DtoBusinessResultValues<Guid>(false);
            }
            catch (Exception exception)
            {
                databaseStoreService.Rollback();
                // Every other exception is rolled back first, then logged, and rethrown with its
                // original stack trace.
                _logger.Error(exception, "Failure while loading IDs of changed patients.");
                throw;
            }
        }

        public async Task<DtoBusinessResultValues<Guid>> SearchAsync(DateTime? startDate, DateTime? endDate, bool includeWorkListPatients, CancellationToken cancellationToken)
        {
            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(Signatures.DataStorePatientAndTests);
            try
            {
                databaseStoreService.StartTransaction(null);
                // Only the search receives the token; a cancellation exception lands in the
                // general catch, so it is rolled back, logged and rethrown.
                var results = await _searchChangedPatientsDataAccessService.SearchAsync(startDate, endDate, includeWorkListPatients, cancellationToken);
                databaseStoreService.Commit();
                return new DtoBusinessResultValues<Guid>(true,results);
            }
            catch (DataStoreException)
            {
                databaseStoreService.Rollback();
                return new DtoBusinessResultValues<Guid>(false);
            }
            catch (Exception exception)
            {
                databaseStoreService.Rollback();
                _logger.Error(exception, "Failure while loading IDs of changed patients (async).");
                throw;
            }
        }
    }
}
