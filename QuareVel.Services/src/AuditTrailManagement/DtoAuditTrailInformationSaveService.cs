using QuareVel.AuditTrail.Business.Contracts.Services;
using QuareVel.AuditTrail.Contracts.Model;
using QuareVel.AuditTrail.DataAccessLayer.Contracts.Services;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.AuditTrailManagement
{
    /// <summary>
    /// Save service for <see cref="DtoAuditTrailInformation"/>
    /// </summary>
    internal class DtoAuditTrailInformationSaveService
        : ISaveDtoAuditTrailInformationService
    {
        #region Fields

        /// <summary>
        /// Logger
        /// </summary>
        private readonly ILogger _logger;

        /// <summary>
        /// Data store factory service
        /// </summary>
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

        /// <summary>
        /// Load service for audit trail session list
        /// </summary>
        private readonly ILoadAuditTrailSessionListDataAccessService _loadAuditTrailSessionListDataAccessService;

        /// <summary>
        /// Save service that saves info of browsable audit trail <see cref="AuditTrailSession"/> 
        /// </summary>
        private readonly IAddAuditTrailSessionDataAccessService _addAuditTrailSessionDataAccessService;

        /// <summary>
        /// Save service that saves info of browsable  audit trail <see cref="AuditTrailDataEntry"/> 
        /// </summary>
        private readonly IAddAuditTrailDataEntryDataAccessService _addAuditTrailDataEntryDataAccessService;

        /// <summary>
        /// Save service that saves info of browsable audit trail <see cref="AuditTrailEntityField"/>
        /// </summary>
        private readonly IAddAuditTrailEntityFieldDataAccessService _addAuditTrailEntityFieldDataAccessService;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes an instance of <see cref="DtoAuditTrailInformationSaveService"/>.
        /// </summary>
        /// <param name="logFactoryService">Log factory service</param>
        /// <param name="dataStoreFactoryService">Data store factory service</param>
        /// <param name="loadAuditTrailSessionListDataAccessService">load service for audit trail session list</param>
        /// <param name="addAuditTrailSessionDataAccessService">save service for audit trail session</param>
        /// <param name="addAuditTrailDataEntryDataAccessService">save service for audit trail data entry</param>
        /// <param name="addAuditTrailEntityFieldDataAccessService">save service for audit trail entity field</param>
        /// <exception cref="ArgumentNullException">Thrown when the <paramref name="logFactoryService"/> is null
        /// or <paramref name="dataStoreFactoryService"/> is null or <paramref name="loadAuditTrailSessionListDataAccessService"/> 
        /// is null or <paramref name="addAuditTrailSessionDataAccessService"/> is null or <paramref name="addAuditTrailDataEntryDataAccessService"/> is null
        /// or <paramref name="addAuditTrailEntityFieldDataAccessService"/> is null </exception>
        public DtoAuditTrailInformationSaveService(
            ILogFactoryService logFactoryService,
            IProvideDataStoreFactoryService dataStoreFactoryService,
            ILoadAuditTrailSessionListDataAccessService loadAuditTrailSessionListDataAccessService,
            IAddAuditTrailSessionDataAccessService addAuditTrailSessionDataAccessService,
            IAddAuditTrailDataEntryDataAccessService addAuditTrailDataEntryDataAccessService,
            IAddAuditTrailEntityFieldDataAccessService addAuditTrailEntityFieldDataAccessService)
        {
            if (logFactoryService == null) throw new ArgumentNullException(nameof(logFactoryService));

            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _loadAuditTrailSessionListDataAccessService = loadAuditTrailSessionListDataAccessService 
                ?? throw new ArgumentNullException(nameof(loadAuditTrailSessionListDataAccessService));
            _addAuditTrailSessionDataAccessService = addAuditTrailSessionDataAccessService 
                ?? throw new ArgumentNullException(nameof(addAuditTrailSessionDataAccessService));
            _addAuditTrailDataEntryDataAccessService = addAuditTrailDataEntryDataAccessService 
                ?? throw new ArgumentNullException(nameof(addAuditTrailDataEntryDataAccessService));
            _addAuditTrailEntityFieldDataAccessService = addAuditTrailEntityFieldDataAccessService 
                ?? throw new ArgumentNullException(nameof(addAuditTrailEntityFieldDataAccessService));

            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        #endregion

        #region Implementation of ISaveDtoAuditTrailInformationService

        /// <summary>
        /// Saves an information about audit trail.
        /// </summary>
        /// <param name="dtoAuditTrailInformation">Audit trail information that should be saved.</param>
        ///<returns>A boolean value indicating whether save was successful, and optionally a message identifier to be displayed to user.</returns>
        public (bool success, Guid? messageIdentifier) Save(DtoAuditTrailInformation dtoAuditTrailInformation)
        {
            // A null argument is a caller error and is thrown before any transaction starts, so
            // nothing needs rolling back.
            if (dtoAuditTrailInformation == null) throw new ArgumentNullException(nameof(dtoAuditTrailInformation));


            // The audit trail has its own data store, separate from the patient and configuration
            // stores, so this transaction covers only audit-trail tables.
            IProvideDataStoreService dataStoreService 
                = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreAuditTrail);

            try
            {
                // All inserts below belong to this one transaction: either the session, every
                // entry and every field are stored, or none are.
                dataStoreService.StartTransaction(null);

                Guid sessionId = dtoAuditTrailInformation.Session.Id;

                // A session may already exist when several saves belong to one user session;
                // inserting it again would duplicate the session row, so it is added only when
                // missing.
                bool sessionExists = _loadAuditTrailSessionListDataAccessService.DoesSessionExist(sessionId);

                if (!sessionExists) _addAuditTrailSessionDataAccessService.AddAuditTrailSession(dtoAuditTrailInformation.Session);

                foreach (DtoAuditTrailDataEntry entry in dtoAuditTrailInformation.Entries)
                {
                    Guid entryId = entry.Id;
                    // Each entry is bound to the session before it is inserted, which overrides
                    // any session id the caller set.
                    entry.SessionId = sessionId;

                    // The entry is inserted before its fields so that the fields' DataEntryId
                    // refers to a row that already exists.
                    _addAuditTrailDataEntryDataAccessService.AddAuditTrailDataEntry(entry);

                    foreach (AuditTrailEntityField field in entry.Fields)
                    {
                        // Fields are re-parented to their entry here, so callers need not fill
                        // DataEntryId themselves.
                        field.DataEntryId = entryId;
                        _addAuditTrailEntityFieldDataAccessService.AddAuditTrailEntityField(field);
                    }
                }

                dataStoreService.Commit();
            }
            catch (DataStoreException dataStoreException)
            {
                // A data store failure is reported to the caller as a result rather than an
                // exception, after undoing all partial inserts.
                dataStoreService.Rollback();

                _logger.Error(dataStoreException, "Data store failure while saving audit trail.");

                return (false, AuditTrailManagementMessageIds.DataStoreSaveFailure);
            }
            catch (Exception exception)
            {
                // Any other failure is also rolled back, but it is rethrown so the caller still
                // sees the original exception.
                dataStoreService.Rollback();

                _logger.Error(exception, "Failure while saving audit trail.");

                throw;
            }


            // Reached only after Commit succeeded; no message identifier is returned on success.
            return (true, null);
        }

        /// <summary>
        /// Saves an information about audit trail.
        /// </summary>
        /// <param name="dtoAuditTrailInformation">Audit trail information that should be saved.</param>
        /// <param name="cancellationToken">Cancellation token</param>
        ///<returns>A boolean value indicating whether save was successful, and optionally a message identifier to be displayed to user.</returns>
        public async Task<(bool success, Guid? messageIdentifier)> SaveAsync(DtoAuditTrailInformation dtoAuditTrailInformation, CancellationToken cancellationToken)
        {
            // Same rules as Save: the argument is checked before any transaction, and every insert
            // below shares one transaction.
            if (dtoAuditTrailInformation == null) throw new ArgumentNullException(nameof(dtoAuditTrailInformation));


            IProvideDataStoreService databaseStoreService
                = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreAuditTrail);

            try
            {
                databaseStoreService.StartTransaction(null);

                Guid sessionId = dtoAuditTrailInformation.Session.Id;

                // Cancellation is passed to each data access call; a cancellation exception lands
                // in the general catch, which rolls back and rethrows.
                bool sessionExists = await _loadAuditTrailSessionListDataAccessService.DoesSessionExistAsync(sessionId, cancellationToken);

                if (!sessionExists) await _addAuditTrailSessionDataAccessService.AddAuditTrailSessionAsync(dtoAuditTrailInformation.Session, 
                    cancellationToken);

                foreach (DtoAuditTrailDataEntry entry in dtoAuditTrailInformation.Entries)
                {
                    Guid entryId = entry.Id;
                    entry.SessionId = sessionId;

                    // The entry is inserted before its fields so that the fields' DataEntryId
                    // refers to a stored row.
                    await _addAuditTrailDataEntryDataAccessService.AddAuditTrailDataEntryAsync(entry, cancellationToken);

                    foreach (AuditTrailEntityField field in entry.Fields)
                    {
                        field.DataEntryId = entryId;
                        await _addAuditTrailEntityFieldDataAccessService.AddAuditTrailEntityFieldAsync(field, cancellationToken);
                    }
                }

                databaseStoreService.Commit();
            }
            catch (DataStoreException dataStoreException)
            {
                // Data store failures are turned into a failed result with a message id; the
                // partial work is undone first.
                databaseStoreService.Rollback();

                _logger.Error(dataStoreException, "Data store failure while saving audit trail async.");

                return (false, AuditTrailManagementMessageIds.DataStoreSaveFailure);
            }
            catch (Exception exception)
            {
                // Other failures, including cancellation, are rolled back and then rethrown.
                databaseStoreService.Rollback();

                _logger.Error(exception, "Failure while saving audit trail async.");

                throw;
            }


            return (true, null);
        }

        #endregion
    }
}
