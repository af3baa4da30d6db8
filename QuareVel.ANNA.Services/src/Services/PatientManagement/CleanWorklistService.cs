/*
 * Clears the worklist of the currently authenticated user inside a transaction on the
 * patient-and-tests data store, in a blocking and an awaitable form. Each call looks up the store
 * and starts it. It then reads the user ID from the authentication information, has the
 * data-access service clean that user's worklist, and commits. Any exception is rolled back where
 * a store exists and is then rethrown, so the only result ever returned is a successful one.
 */
using System.Threading;
using System.Threading.Tasks;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Dto;
using QuareVel.ANNA.DataLayer.Contracts.Services.PatientManagement;
using QuareVel.ANNA.Services.Contracts.PatientManagement;
using QuareVel.UserManagement.Contracts.Services;

namespace QuareVel.ANNA.Services.Services.PatientManagement
{
    internal class CleanWorklistService : ICleanWorklistService
    {
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        private readonly ICleanWorklistDataAccessService _cleanWorklistDataAccessService;
        private readonly IUserManagementSystemInformationService _userManagementSystemInformationService;

        public CleanWorklistService(IProvideDataStoreFactoryService dataStoreFactoryService,
                                    ICleanWorklistDataAccessService cleanWorklistDataAccessService,
                                    IUserManagementSystemInformationService userManagementSystemInformationService)
        {
            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _cleanWorklistDataAccessService = cleanWorklistDataAccessService ?? throw new ArgumentNullException(nameof(cleanWorklistDataAccessService));
            _userManagementSystemInformationService = userManagementSystemInformationService ?? throw new ArgumentNullException(nameof(userManagementSystemInformationService));
        }

        public DtoBusinessEntity CleanWorklist()
        {
            var databaseStoreService = _dataStoreFactoryService.Get(Signatures.DataStorePatientAndTests);
            try
            {
                // The missing-store check sits inside the try, so its exception also passes
                // through the catch, where the null-conditional Rollback does nothing because
                // there is no store.
                if (databaseStoreService is null)
                {
                    throw new InvalidOperationException($"Undefined data store for \"{Signatures.DataStorePatientAndTests}\"");
                }
                databaseStoreService.Start(null);
                // The user ID is read after the store has been started, so an exception while
                // reading it is also rolled back.
                var userId = _userManagementSystemInformationService.AuthenticationUserInformation.UserId;
                _cleanWorklistDataAccessService.CleanWorklist(userId);
                databaseStoreService.Commit();
            }
            catch (Exception)
            {
                databaseStoreService?.Rollback();
                throw;
            }
            // Reached only after Commit returned; a failure never yields a false result here, it
            // always surfaces as an exception.
            return new DtoBusinessEntity(true);
        }

        public async Task<DtoBusinessEntity> CleanWorklistAsync(CancellationToken cancellationToken)
        {
            var databaseStoreService = _dataStoreFactoryService.Get(Signatures.DataStorePatientAndTests);
            try
            {
                if (databaseStoreService is null)
                {
                    throw new InvalidOperationException($"Undefined data store for \"{Signatures.DataStorePatientAndTests}\"");
                }
                databaseStoreService.Start(null);
                var userId = _userManagementSystemInformationService.AuthenticationUserInformation.UserId;
                // The token reaches only the data-access call; a cancellation exception is rolled
                // back and rethrown like any other.
                await _cleanWorklistDataAccessService.CleanWorklistAsync(userId, cancellationToken);
                databaseStoreService.Commit();
            }
            catch (Exception)
            {
                databaseStoreService?.Rollback();
                throw;
            }
            return new DtoBusinessEntity(true);
        }
    }
}
