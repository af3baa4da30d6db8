/*
 * Inserts one contact-to-address association row into the patient-and-tests data store, with a
 * blocking and an awaitable entry point. Both entry points get a started database store service
 * from the factory and stamp the entity's Created and Modified times from the injected clock. They
 * then build an insert command through the shared static helper and execute it without reading a
 * result. Any failure inside that sequence is logged with the contact and address IDs and then
 * rethrown unchanged.
 */
using System;
using System.Data;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.ContactAddressAssociations;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement.Model;

namespace QuareVel.DataAccessLayer.Tsql.PatientManagement.Services.ContactAddressAssociations
{
    /// <summary>
    /// <see cref="IAddContactAddressAssociationDataAccessService"/> implementation that provides functions
    /// to store <see cref="ContactToContactAddressAssociation"/> entities in a configured database store.
    /// </summary>
    internal class AddContactAddressAssociationDataAccessService : IAddContactAddressAssociationDataAccessService
    {
        /// <summary>
        /// Named logger made by the log factory in the constructor; it is used only for failure
        /// messages.
        /// </summary>
        private readonly ILogger _logger;
        /// <summary>
        /// Source of the Created and Modified stamps written onto the entity before each insert.
        /// </summary>
        private readonly IProvideDateTimeInformation _dateTimeInformationService;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <exception cref="ArgumentNullException"></exception>
        public AddContactAddressAssociationDataAccessService(ILogFactoryService logFactoryService,
                                                             IProvideDateTimeInformation dateTimeInformationService, 
                                                             IProvideDataStoreFactoryService dataStoreFactoryService)
        {
            // The factory is not kept; only the logger it creates is stored. So it is checked
            // here, before it is used on the constructor's last line.
            if (logFactoryService == null) throw new ArgumentNullException(nameof(logFactoryService));

            _dateTimeInformationService = dateTimeInformationService ?? throw new ArgumentNullException(nameof(dateTimeInformationService));
            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        /// <inheritdoc />
        public void Add(ContactToContactAddressAssociation contactAddressAssociation)
        {
            // This call is outside the try block, so a failure to get the started store is not
            // logged by this class.
            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

            try
            {
                // DateTime.MinValue is the default of an unset DateTime. A Created value the
                // caller has set is kept, and only an unset one is replaced with Now. Modified is
                // always overwritten. The entity is changed in place before the insert runs, so
                // the stamps stay on it even if the insert fails.
                contactAddressAssociation.Created = contactAddressAssociation.Created != DateTime.MinValue ? contactAddressAssociation.Created : _dateTimeInformationService.Now;
                contactAddressAssociation.Modified = _dateTimeInformationService.Now;
                var command = GetDbCommand(databaseStoreService, contactAddressAssociation);
                // The affected row count is not checked; a database error reaches the catch only
                // as an exception.
                databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(command);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"Failure while storing new contact address association with contact ID \"{contactAddressAssociation.ContactId}\" and address ID \"{contactAddressAssociation.ContactAddressId}\" (sync).");
                // A bare throw rethrows the original exception with its stack trace after logging.
                throw;
            }
        }

        /// <inheritdoc />
        public async Task AddAsync(ContactToContactAddressAssociation contactAddressAssociation, CancellationToken cancellationToken)
        {
            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

            try
            {
                contactAddressAssociation.Created = contactAddressAssociation.Created != DateTime.MinValue ? contactAddressAssociation.Created : _dateTimeInformationService.Now;
                contactAddressAssociation.Modified = _dateTimeInformationService.Now;
                var command = GetDbCommand(databaseStoreService, contactAddressAssociation);
                // The token goes only to the command execution; stamping and command building are
                // not cancellable.
                await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(command, cancellationToken);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"Failure while storing new contact address association with contact ID \"{contactAddressAssociation.ContactId}\" and address ID \"{contactAddressAssociation.ContactAddressId}\" (async).");
                throw;
            }
        }

        /// <summary>
        /// Shared by both Add methods. It builds an insert that covers every mapped column, with
        /// values taken from the given association, and rejects a null store or entity.
        /// </summary>
        private static IDbCommand GetDbCommand(IProvideDatabaseDataStoreService databaseStoreService, ContactToContactAddressAssociation contactAddressAssociation)
        {
            if (databaseStoreService == null) throw new ArgumentNullException(nameof(databaseStoreService));
            if (contactAddressAssociation == null) throw new ArgumentNullException(nameof(contactAddressAssociation));

            var dataManipulationService = databaseStoreService.GetDataManipulationService<ContactToContactAddressAssociation>();
            var command = dataManipulationService.UseAllColumns().GetInsertCommand(databaseStoreService, contactAddressAssociation);
            return command;
        }
    }
}
