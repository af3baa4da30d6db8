/*
 * Loads the contacts linked to the contact types of a given relation type, in synchronous and
 * asynchronous forms, by reading across two data stores. The first phase loads the contact types
 * from the configuration store in its own transaction and takes each type's ContactId. The second
 * phase loads contacts by those ids from the patient-and-tests store in a second transaction. A
 * data store exception in either phase is logged, rolled back and turned into a failed result with
 * a phase-specific message id; any other exception is logged, rolled back and rethrown. An
 * unsuccessful type load or an empty id list ends the call before the second store is touched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.ContactManagement.Contracts.Services;
using QuareVel.ContactManagement.Model;
using QuareVel.ContactTypeManagement.Contracts.Services;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.Contacts;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Dto;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement.Model;

namespace QuareVel.ContactManagement.Services
{
    /// <summary>
    /// Holds no per-call state: each call fetches its stores from the factory, so the instance
    /// keeps only its injected services.
    /// </summary>
    internal class LoadContactService : ILoadContactService
    {
        #region Constructors

        /// <summary>
        /// The logger is created last, from the log factory that is checked first; each other
        /// dependency is stored only after its own null check.
        /// </summary>
        public LoadContactService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService, ILoadContactTypeService loadContactTypeService, ILoadContactDataAccessService loadContactDataAccessService)
        {
            if (logFactoryService == null)
                throw new ArgumentNullException("logFactoryService");
            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException("dataStoreFactoryService");
            _loadContactTypeService = loadContactTypeService ?? throw new ArgumentNullException("loadContactTypeService");
            _loadContactDataAccessService = loadContactDataAccessService ?? throw new ArgumentNullException("loadContactDataAccessService");
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        #endregion

        /// <summary>
        /// The two transactions are independent: the first is committed before the second starts,
        /// so nothing ties the two reads together. Passing activeContactTypesOnly as true sends
        /// true to the contact type service, while false sends null rather than false. What null
        /// means for the filter is up to that service.
        /// </summary>
        public DtoBusinessResultEntities<Contact> LoadByRelationType(ContactRelationType relationType, Boolean activeContactTypesOnly)
        {
            // Properties
            var contactsList = new List<Contact>();

            // Initialize database manager
            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

            // Execute
            DtoBusinessResultEntities<ContactType> loadContactTypesResult;
            // Despite its name, this list holds the ContactId of every loaded contact type, in
            // load order and with duplicates kept. For example, three types with ContactIds A, B
            // and A give the list A, B, A, which is passed unchanged to LoadByIds.
            List<Guid> contactTypeIds;
            // A DataStoreException in this phase returns a failure carrying the still empty
            // contactsList; any other exception is rethrown after rollback.
            try
            {
                #region Read

                // Start transaction
                databaseStoreService.Start();

                // Load contact types
                loadContactTypesResult = _loadContactTypeService.LoadByRelationType(relationType, activeContactTypesOnly ? (true) : ((Boolean?)null));

                // Commit transaction
                databaseStoreService.Commit();

                #endregion
            }
            catch (DataStoreException dataStoreException)
            {
                #region Exception handling

                // Log exception
                _logger.Error(dataStoreException, "Data store failure while loading contact types");

                // Roll back transaction
                databaseStoreService.Rollback();

                // Return report
                return new DtoBusinessResultEntities<Contact>(false, ContactManagementMessageIds.ContactLoadByRelationTypeLoadContactTypeByRelationTypeDataStoreFailure, contactsList);

                #endregion
            }
            catch (Exception unknownException)
            {
                #region Exception handling

                // Log exception
                _logger.Error(unknownException, "Failure while loading contact types");

                // Roll back transaction
                databaseStoreService.Rollback();

                // Escalate problem
                throw;

                #endregion
            }

            // Check result
            if (!loadContactTypesResult.IsOperationSuccessful)
            {
                // Return result
                return new DtoBusinessResultEntities<Contact>(false, ContactManagementMessageIds.ContactLoadByRelationTypeLoadContactTypeByRelationTypeUnsuccessful);
            }

            // Get contact ids
            contactTypeIds = loadContactTypesResult.Entities.Select(ct => ct.ContactId).ToList();
            // Returning here skips the patient-and-tests store entirely and gives a success with
            // an empty list. An unsuccessful type load, by contrast, returns a failure built
            // without a list.
            if (!contactTypeIds.Any())
            {
                // Nothing to process, so return success with empty list of contacts.
                return new DtoBusinessResultEntities<Contact>(true, contactsList);
            }

            // Initialize database manager
            databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);

            // Execute
            try
            {
                #region Read

                // Start transaction
                databaseStoreService.Start();

                // Load contacts
                contactsList = _loadContactDataAccessService.LoadByIds(contactTypeIds).ToList();

                // Commit transaction
                databaseStoreService.Commit();

                #endregion
            }
            catch (DataStoreException dataStoreException)
            {
                #region Exception handling

                // Log exception
                _logger.Error(dataStoreException, "Data store failure while loading contacts");

                // Roll back transaction
                databaseStoreService.Rollback();

                // Return report
                return new DtoBusinessResultEntities<Contact>(false, ContactManagementMessageIds.ContactLoadByRelationTypeLoadContactByIdsDataStoreFailure, contactsList);

                #endregion
            }
            catch (Exception unknownException)
            {
                #region Exception handling

                // Log exception
                _logger.Error(unknownException, "Failure while loading contacts");

                // Roll back transaction
                databaseStoreService.Rollback();

                // Escalate problem
                throw;

                #endregion
            }

            // Return report
            return new DtoBusinessResultEntities<Contact>(true, contactsList);
        }

        /// <summary>
        /// Mirrors LoadByRelationType step for step, with awaited service calls that take the
        /// token. Cancellation surfaces as an exception from an awaited call, so it lands in the
        /// general catch of whichever phase is running. That catch rolls back only that phase's
        /// transaction, logs and rethrows, so a first phase that has already committed stays
        /// committed.
        /// </summary>
        public async Task<DtoBusinessResultEntities<Contact>> LoadByRelationTypeAsync(ContactRelationType relationType, Boolean activeContactTypesOnly, CancellationToken cancellationToken)
        {
            // Properties
            var contactsList = new List<Contact>();

            // Initialize database manager
            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

            // Execute
            DtoBusinessResultEntities<ContactType> loadContactTypesResult;
            // contactsList is only reassigned once the second-phase load and ToList both finish,
            // so a DataStoreException in that phase still returns the empty list created at the
            // top.
            List<Guid> contactTypeIds;
            try
            {
                #region Read

                // Start transaction
                databaseStoreService.Start();

                // Load contact types
                loadContactTypesResult = await _loadContactTypeService.LoadByRelationTypeAsync(
                    relationType,
                    activeContactTypesOnly ? (true) : ((Boolean?)null),
                    cancellationToken);

                // Commit transaction
                databaseStoreService.Commit();

                #endregion
            }
            catch (DataStoreException dataStoreException)
            {
                #region Exception handling

                // Log exception
                _logger.Error(dataStoreException, "Data store failure while loading contact types (async)");

                // Roll back transaction
                databaseStoreService.Rollback();

                // Return report
                return new DtoBusinessResultEntities<Contact>(false, ContactManagementMessageIds.ContactLoadByRelationTypeLoadContactTypeByRelationTypeDataStoreFailure, contactsList);

                #endregion
            }
            catch (Exception unknownException)
            {
                #region Exception handling

                // Log exception
                _logger.Error(unknownException, "Failure while loading contact types (async)");

                // Roll back transaction
                databaseStoreService.Rollback();

                // Escalate problem
                throw;

                #endregion
            }

            // Check result
            if (!loadContactTypesResult.IsOperationSuccessful)
            {
                // Return result
                return new DtoBusinessResultEntities<Contact>(false, ContactManagementMessageIds.ContactLoadByRelationTypeLoadContactTypeByRelationTypeUnsuccessful);
            }

            // Get contact ids
            contactTypeIds = loadContactTypesResult.Entities.Select(ct => ct.ContactId).ToList();
            // Same early exit as the synchronous method: no ids means no second transaction and a
            // successful empty result.
            if (!contactTypeIds.Any())
            {
                // Nothing to process, so return success with empty list of contacts.
                return new DtoBusinessResultEntities<Contact>(true, contactsList);
            }

            // Initialize database manager
            databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);

            // Execute
            try
            {
                #region Read

                // Start transaction
                databaseStoreService.Start();

                // Load contacts
                contactsList = (await _loadContactDataAccessService.LoadByIdsAsync(contactTypeIds, cancellationToken)).ToList();

                // Commit transaction
                databaseStoreService.Commit();

                #endregion
            }
            catch (DataStoreException dataStoreException)
            {
                #region Exception handling

                // Log exception
                _logger.Error(dataStoreException, "Data store failure while loading contacts (async)");

                // Roll back transaction
                databaseStoreService.Rollback();

                // Return report
                return new DtoBusinessResultEntities<Contact>(
                    false,
                    ContactManagementMessageIds.ContactLoadByRelationTypeLoadContactByIdsDataStoreFailure,
                    contactsList);

                #endregion
            }
            catch (Exception unknownException)
            {
                #region Exception handling

                // Log exception
                _logger.Error(unknownException, "Failure while loading contacts (async)");

                // Roll back transaction
                databaseStoreService.Rollback();

                // Escalate problem
                throw;

                #endregion
            }

            // Return report
            return new DtoBusinessResultEntities<Contact>(true, contactsList);
        }

        #region Fields

        private readonly ILogger _logger;
        /// <summary>
        /// Hands out a data store per call by registration key; each method asks it first for the
        /// configuration store and then for the patient-and-tests store.
        /// </summary>
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        /// <summary>
        /// Used only in the first phase, to read contact types under the configuration store's
        /// transaction.
        /// </summary>
        private readonly ILoadContactTypeService _loadContactTypeService;
        /// <summary>
        /// Used only in the second phase, to load contacts by the collected ids.
        /// </summary>
        private readonly ILoadContactDataAccessService _loadContactDataAccessService;

        #endregion
    }
}
