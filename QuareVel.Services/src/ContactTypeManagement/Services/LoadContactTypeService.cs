using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using QuareVel.ContactTypeManagement.Contracts.Services;
using QuareVel.ContactTypeManagement.Model;
using QuareVel.DataAccessLayer.Contracts.ContactTypeManagement.Services;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Dto;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement.Model;

namespace QuareVel.ContactTypeManagement.Services
{
    /// <summary>
    /// Provides actions to load contact types (for the store process).
    /// </summary>
    /// <threadsafety static="true" instance="false" />
    internal class LoadContactTypeService : ILoadContactTypeService
    {
        #region Fields

        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        private readonly ILoadContactTypeDataAccessService _loadContactTypeDataAccessService;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a new instance of <see cref="LoadContactTypeService" />.
        /// </summary>
        /// <param name="logFactoryService">The log factory service. Must not be <c>null</c>.</param>
        /// <param name="dataStoreFactoryService">The database store factory service. Must not be <c>null</c>.</param>
        /// <param name="loadContactTypeDataAccessService">The load contact type data access service. Must not be <c>null</c>.</param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="logFactoryService" /> is <c>null</c>.</para>
        /// <para>-or-</para>
        /// <para><paramref name="dataStoreFactoryService" /> is <c>null</c>.</para>
        /// <para>-or-</para>
        /// <para><paramref name="loadContactTypeDataAccessService" /> is <c>null</c>.</para>
        /// </exception>
        public LoadContactTypeService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService, ILoadContactTypeDataAccessService loadContactTypeDataAccessService)
        {
            if (logFactoryService == null)
            {
                throw new ArgumentNullException("logFactoryService");
            }

            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException("dataStoreFactoryService");
            _loadContactTypeDataAccessService = loadContactTypeDataAccessService ?? throw new ArgumentNullException("loadContactTypeDataAccessService");

            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Loads all contact types.
        /// </summary>
        /// <param name="isActive">Determines whether the contact type should be inactive or active or any. If <c>null</c> then the state is ignored.</param>
        /// <returns>
        /// A <see cref="DtoBusinessResultEntities{ContactType}" /> instance holding the requested
        /// contact types if the business operation succeeded. 
        /// Otherwise the method returns a <see cref="DtoBusinessResultEntities{ContactType}" />
        /// instance holding a message id as information about the business failure.
        /// </returns>
        /// <exception cref="Exception">
        /// The method is not able to recover from failures itself throws an exception in this case. The return value type is not able to hold
        /// information about every failure. This is simply because it is not a good idea to hold redundant information unnecessarily because
        /// that probably could lead to inconsistencies.
        /// </exception>
        public DtoBusinessResultEntities<ContactType> Load(Boolean? isActive)
        {
            // Starts as an empty list so a failure result still carries a non-null, empty
            // collection when the data access call threw before assigning.
            IEnumerable<ContactType> loadedContactTypes = new List<ContactType>();

            // A data store is obtained per call, so each load runs in its own Start/Commit
            // bracket.
            var dataStore = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

            try
            {
                // Start is used here rather than StartTransaction, which the save service uses for
                // writes.
                dataStore.Start();
                loadedContactTypes = _loadContactTypeDataAccessService.Load(isActive);
                dataStore.Commit();
            }
            catch (DataStoreException e)
            {
                // A data store failure is logged, rolled back and turned into a failure result
                // instead of an exception, as the class contract promises.
                _logger.Error(e, $"Data store failure while loading contact types with isActive \"{isActive}\"");

                // Rollback runs before returning so the store is not left open after a failed
                // read.
                dataStore.Rollback();

                return new DtoBusinessResultEntities<ContactType>(false, ContactTypeManagementMessageIds.ContactTypeLoadDataStoreFailure, loadedContactTypes);
            }
            catch (Exception e)
            {
                _logger.Error(e, $"Data store failure while loading contact types with isActive \"{isActive}\"");

                dataStore.Rollback();

                throw;
            }

            // Reached only when Commit succeeded; the result carries whatever the data access
            // service returned.
            return new DtoBusinessResultEntities<ContactType>(true, loadedContactTypes);
        }

        /// <summary>
        /// Asynchronously loads all contact types.
        /// </summary>
        /// <param name="isActive">Determines whether the contact type should be inactive or active or any. If <c>null</c> then the state is ignored.</param>
        /// <param name="cancellationToken">A cancellation token.</param>
        /// <returns>
        /// A <see cref="DtoBusinessResultEntities{ContactType}" /> instance holding the requested
        /// contact types if the business operation succeeded. 
        /// Otherwise the method returns a <see cref="DtoBusinessResultEntities{ContactType}" />
        /// instance holding a message id as information about the business failure.
        /// </returns>
        /// <exception cref="Exception">
        /// The method is not able to recover from failures itself throws an exception in this case. The return value type is not able to hold
        /// information about every failure. This is simply because it is not a good idea to hold redundant information unnecessarily because
        /// that probably could lead to inconsistencies.
        /// </exception>
        public async Task<DtoBusinessResultEntities<ContactType>> LoadAsync(Boolean? isActive, CancellationToken cancellationToken)
        {
            // Empty list keeps the failure result non-null if LoadAsync faults before assigning.
            IEnumerable<ContactType> contactTypeList = new List<ContactType>();

            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

            try
            {
                databaseStoreService.Start();
                // A cancellation surfaces as an exception other than DataStoreException here
                // unless the data access layer wraps it, so it is rolled back and rethrown.
                contactTypeList = await _loadContactTypeDataAccessService.LoadAsync(isActive, cancellationToken);
                databaseStoreService.Commit();
            }
            catch (DataStoreException e)
            {
                _logger.Error(e, $"Data store failure while loading contact types with isActive \"{isActive}\" (async)");
                databaseStoreService.Rollback();
                return new DtoBusinessResultEntities<ContactType>(false, ContactTypeManagementMessageIds.ContactTypeLoadDataStoreFailure, contactTypeList);
            }
            catch (Exception e)
            {
                _logger.Error(e, $"Data store failure while loading contact types with isActive \"{isActive}\" (async)");
                databaseStoreService.Rollback();
                throw;
            }

            return new DtoBusinessResultEntities<ContactType>(true, contactTypeList);
        }

        /// <summary>
        /// Loads all contact types with the specified relation type.
        /// </summary>
        /// <param name="relationType">The type of the relation.</param>
        /// <param name="isActive">Determines whether the contact type should be inactive or active or any. If <c>null</c> then the state is ignored.</param>
        /// <returns>
        /// A <see cref="DtoBusinessResultEntities{ContactType}" /> instance holding the requested
        /// contact types if the business operation succeeded. 
        /// Otherwise the method returns a <see cref="DtoBusinessResultEntities{ContactType}" />
        /// instance holding a message id as information about the business failure.
        /// </returns>
        /// <exception cref="Exception">
        /// The method is not able to recover from failures itself throws an exception in this case. The return value type is not able to hold
        /// information about every failure. This is simply because it is not a good idea to hold redundant information unnecessarily because
        /// that probably could lead to inconsistencies.
        /// </exception>
        public DtoBusinessResultEntities<ContactType> LoadByRelationType(ContactRelationType relationType, Boolean? isActive)
        {
            // Empty list keeps the failure result non-null if the relation type load throws.
            IEnumerable<ContactType> loadedContactTypes = new List<ContactType>();

            var dataStore = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

            try
            {
                dataStore.Start();
                loadedContactTypes = _loadContactTypeDataAccessService.LoadByRelationType(relationType, isActive);
                dataStore.Commit();
            }
            catch (DataStoreException e)
            {
                _logger.Error(e, $"Data store failure while loading contact types with relationType \"{relationType}\" and isActive \"{isActive}\"");

                dataStore.Rollback();

                // Uses the relation type specific message id so callers can tell this failure from
                // a plain load failure.
                return new DtoBusinessResultEntities<ContactType>(false, ContactTypeManagementMessageIds.ContactTypeLoadByRelationTypeDataStoreFailure, loadedContactTypes);
            }
            catch (Exception e)
            {
                _logger.Error(e, $"Data store failure while loading contact types with relationType \"{relationType}\" and isActive \"{isActive}\"");

                dataStore.Rollback();

                throw;
            }

            return new DtoBusinessResultEntities<ContactType>(true, loadedContactTypes);
        }

        /// <summary>
        /// Asynchronously loads all contact types with the specified relation type.
        /// </summary>
        /// <param name="relationType">The type of the relation.</param>
        /// <param name="isActive">Determines whether the contact type should be inactive or active or any. If <c>null</c> then the state is ignored.</param>
        /// <param name="cancellationToken">A cancellation token.</param>
        /// <returns>
        /// A <see cref="DtoBusinessResultEntities{ContactType}" /> instance holding the requested
        /// contact types if the business operation succeeded. 
        /// Otherwise the method returns a <see cref="DtoBusinessResultEntities{ContactType}" />
        /// instance holding a message id as information about the business failure.
        /// </returns>
        /// <exception cref="Exception">
        /// The method is not able to recover from failures itself throws an exception in this case. The return value type is not able to hold
        /// information about every failure. This is simply because it is not a good idea to hold redundant information unnecessarily because
        /// that probably could lead to inconsistencies.
        /// </exception>
        public async Task<DtoBusinessResultEntities<ContactType>> LoadByRelationTypeAsync(ContactRelationType relationType, Boolean? isActive, CancellationToken cancellationToken)
        {
            // Empty list keeps the failure result non-null if the async relation type load throws.
            IEnumerable<ContactType> contactTypeList = new List<ContactType>();

            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

            try
            {
                databaseStoreService.Start();
                // The relation type and active filter are passed through unchanged; a null
                // isActive ignores the active state.
                contactTypeList = await _loadContactTypeDataAccessService.LoadByRelationTypeAsync(relationType, isActive, cancellationToken);
                databaseStoreService.Commit();
            }
            catch (DataStoreException e)
            {
                _logger.Error(e, $"Data store failure while loading contact types with relationType \"{relationType}\" and isActive \"{isActive}\" (async)");
                databaseStoreService.Rollback();
                return new DtoBusinessResultEntities<ContactType>(false, ContactTypeManagementMessageIds.ContactTypeLoadByRelationTypeDataStoreFailure, contactTypeList);
            }
            catch (Exception e)
            {
                _logger.Error(e, $"Data store failure while loading contact types with relationType \"{relationType}\" and isActive \"{isActive}\" (async)");
                databaseStoreService.Rollback();
                throw;
            }

            return new DtoBusinessResultEntities<ContactType>(true, contactTypeList);
        }

        #endregion
    }
}
