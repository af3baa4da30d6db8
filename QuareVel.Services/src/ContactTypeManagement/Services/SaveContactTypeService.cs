using System;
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
    /// Provides actions to save contact types (for the store process).
    /// </summary>
    /// <threadsafety static="true" instance="false" />
    internal class SaveContactTypeService : ISaveContactTypeService
    {
        #region Fields

        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        private readonly IAddContactTypeDataAccessService _addContactTypeDataAccessService;
        private readonly IChangeContactTypeDataAccessService _changeContactTypeDataAccessService;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a new instance of <see cref="SaveContactTypeService" />.
        /// </summary>
        /// <param name="logFactoryService">The log factory service. Must not be <c>null</c>.</param>
        /// <param name="dataStoreFactoryService">The database store factory service. Must not be <c>null</c>.</param>
        /// <param name="addContactTypeDataAccessService">The add contact type data access service. Must not be <c>null</c>.</param>
        /// <param name="changeContactTypeDataAccessService">Service for changing contact types.</param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="logFactoryService" /> is <c>null</c>.</para>
        /// <para>-or-</para>
        /// <para><paramref name="dataStoreFactoryService" /> is <c>null</c>.</para>
        /// <para>-or-</para>
        /// <para><paramref name="addContactTypeDataAccessService" /> is <c>null</c>.</para>
        /// <para>-or-</para>
        /// <para><paramref name="changeContactTypeDataAccessService" /> is <c>null</c>.</para>
        /// </exception>
        public SaveContactTypeService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService, IAddContactTypeDataAccessService addContactTypeDataAccessService,
                                        IChangeContactTypeDataAccessService changeContactTypeDataAccessService)
        {
            if (logFactoryService == null)
            {
                throw new ArgumentNullException("logFactoryService");
            }

            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException("dataStoreFactoryService");
            _addContactTypeDataAccessService = addContactTypeDataAccessService ?? throw new ArgumentNullException("addContactTypeDataAccessService");
            _changeContactTypeDataAccessService = changeContactTypeDataAccessService ?? throw new ArgumentNullException("changeContactTypeDataAccessService");

            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Adds a new contact type.
        /// </summary>
        /// <param name="contactType">The contact type to add. Must not be <c>null</c>.</param>
        /// <returns>
        /// A <see cref="DtoBusinessEntity" /> instance (which signals the success of the action) if the business operation succeeded.
        /// Otherwise the method returns a <see cref="DtoBusinessEntity" /> instance
        /// holding a message id as information about the business failure.
        /// </returns>
        /// <exception cref="ArgumentNullException"><paramref name="contactType" /> is <c>null</c>.</exception>
        /// <exception cref="Exception">
        /// The method is not able to recover from failures itself throws an exception in this case. The return value type is not able to hold
        /// information about every failure. This is simply because it is not a good idea to hold redundant information unnecessarily because
        /// that probably could lead to inconsistencies.
        /// </exception>
        public DtoBusinessEntity Add(ContactType contactType)
        {
            // Checked before a data store is obtained, so a null argument never opens a
            // transaction.
            if (contactType == null)
            {
                throw new ArgumentNullException("contactType");
            }

            var dataStore = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

            try
            {
                // Writes run in an explicit transaction so Rollback can undo a partial add.
                dataStore.StartTransaction();
                _addContactTypeDataAccessService.Add(contactType);
                dataStore.Commit();

                return new DtoBusinessEntity(true);
            }
            catch (DataStoreException)
            {
                dataStore.Rollback();

                return new DtoBusinessEntity(false, ContactTypeManagementMessageIds.GeneralDatabaseFailure);
            }
            catch (Exception e)
            {
                dataStore.Rollback();
                _logger.Error(e, "Failure while adding contact type.");
                throw;
            }
        }

        /// <summary>
        /// Asynchronously adds a new contact type.
        /// </summary>
        /// <param name="contactType">The contact type to add. Must not be <c>null</c>.</param>
        /// <param name="cancellationToken">A cancellation token.</param>
        /// <returns>
        /// A <see cref="DtoBusinessEntity" /> instance (which signals the success of the action) if the business operation succeeded.
        /// Otherwise the method returns a <see cref="DtoBusinessEntity" /> instance
        /// holding a message id as information about the business failure.
        /// </returns>
        /// <exception cref="ArgumentNullException"><paramref name="contactType" /> is <c>null</c>.</exception>
        /// <exception cref="Exception">
        /// The method is not able to recover from failures itself throws an exception in this case. The return value type is not able to hold
        /// information about every failure. This is simply because it is not a good idea to hold redundant information unnecessarily because
        /// that probably could lead to inconsistencies.
        /// </exception>
        public async Task<DtoBusinessEntity> Add(ContactType contactType, CancellationToken cancellationToken)
        {
            if (contactType == null)
            {
                throw new ArgumentNullException("contactType");
            }

            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

            try
            {
                // The add runs inside a transaction so a cancelled or failed insert is rolled
                // back.
                databaseStoreService.StartTransaction();
                await _addContactTypeDataAccessService.AddAsync(contactType, cancellationToken);
                databaseStoreService.Commit();

                return new DtoBusinessEntity(true);
            }
            catch (DataStoreException)
            {
                databaseStoreService.Rollback();

                return new DtoBusinessEntity(false, ContactTypeManagementMessageIds.GeneralDatabaseFailure);
            }
            catch (Exception e)
            {
                databaseStoreService.Rollback();
                _logger.Error(e, "Failure while adding contact type (async).");
                throw;
            }
        }

        /// <summary>
        /// Updates a contact type.
        /// </summary>
        /// <param name="contactType">The contact type to save. Must not be <c>null</c>.</param>
        /// <returns>
        /// A <see cref="DtoBusinessEntity" /> instance (which signals the success of the action) if the business operation succeeded.
        /// Otherwise the method returns a <see cref="DtoBusinessEntity" /> instance 
        /// holding a message id as information about the business failure.
        /// </returns>
        /// <exception cref="ArgumentNullException"><paramref name="contactType" /> is <c>null</c>.</exception>
        /// <exception cref="Exception">
        /// The method is not able to recover from failures itself throws an exception in this case. The return value type is not able to hold
        /// information about every failure. This is simply because it is not a good idea to hold redundant information unnecessarily because
        /// that probably could lead to inconsistencies.
        /// </exception>
        public DtoBusinessEntity Update(ContactType contactType)
        {
            if (contactType == null)
            {
                throw new ArgumentNullException("contactType");
            }

            var dataStore = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

            try
            {
                // The change runs inside a transaction so a failed update leaves no partial
                // change.
                dataStore.StartTransaction();
                _changeContactTypeDataAccessService.Change(contactType);
                dataStore.Commit();

                return new DtoBusinessEntity(true);
            }
            catch (DataStoreException)
            {
                dataStore.Rollback();

                return new DtoBusinessEntity(false, ContactTypeManagementMessageIds.GeneralDatabaseFailure);
            }
            catch (DataStoreConcurrencyException)
            {
                dataStore.Rollback();

                // A concurrency failure gets its own message id so callers can reload and retry
                // instead of showing a general error.
                return new DtoBusinessEntity(false, ContactTypeManagementMessageIds.ConcurrencyFailure);
            }
            catch (Exception e)
            {
                dataStore.Rollback();
                _logger.Error(e, "Failure while updating contact type.");
                throw;
            }
        }

        /// <summary>
        /// Asynchronously updates a contact type.
        /// </summary>
        /// <param name="contactType">The contact type to change. Must not be <c>null</c>.</param>
        /// <param name="cancellationToken">A cancellation token.</param>
        /// <returns>
        /// A <see cref="DtoBusinessEntity" /> instance (which signals the success of the action) if the business operation succeeded. 
        /// Otherwise the method returns a <see cref="DtoBusinessEntity" /> instance
        /// holding a message id as information about the business failure.
        /// </returns>
        /// <exception cref="ArgumentNullException"><paramref name="contactType" /> is <c>null</c>.</exception>
        /// <exception cref="Exception">
        /// The method is not able to recover from failures itself throws an exception in this case. The return value type is not able to hold
        /// information about every failure. This is simply because it is not a good idea to hold redundant information unnecessarily because
        /// that probably could lead to inconsistencies.
        /// </exception>
        public async Task<DtoBusinessEntity> UpdateAsync(ContactType contactType, CancellationToken cancellationToken)
        {
            if (contactType == null)
            {
                throw new ArgumentNullException("contactType");
            }

            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

            try
            {
                databaseStoreService.StartTransaction();
                await _changeContactTypeDataAccessService.ChangeAsync(contactType, cancellationToken);
                databaseStoreService.Commit();

                return new DtoBusinessEntity(true);
            }
            catch (DataStoreException)
            {
                databaseStoreService.Rollback();

                return new DtoBusinessEntity(false, ContactTypeManagementMessageIds.GeneralDatabaseFailure);
            }
            catch (DataStoreConcurrencyException)
            {
                databaseStoreService.Rollback();

                return new DtoBusinessEntity(false, ContactTypeManagementMessageIds.ConcurrencyFailure);
            }
            catch (Exception e)
            {
                databaseStoreService.Rollback();
                _logger.Error(e, "Failure while updating contact type (async).");
                throw;
            }
        }

        #endregion
    }
}
