/*
 * Inserts a new patient contact into the store registered under DataStorePatientAndTests, with a
 * blocking and an awaitable entry point that share the same steps. Each call obtains the started
 * database store and fills in a missing identity and creation time on the passed contact. It
 * stamps the modification time, builds an insert covering all columns through the store's data
 * manipulation service for Contact, and executes it. Any failure inside the try is logged with the
 * contact's ID and rethrown.
 */
using System;
using System.Data;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.Contacts;
using QuareVel.PatientManagement.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.DataAccessLayer.Tsql.PatientManagement.Services.Contacts
{
    internal class AddContactDataAccessService : IAddContactDataAccessService
    {
        private readonly ILogger _logger;
        private readonly IProvideDateTimeInformation _dateTimeInformationService;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

        public AddContactDataAccessService(ILogFactoryService logFactoryService, IProvideDateTimeInformation dateTimeInformationService, IProvideDataStoreFactoryService dataStoreFactoryService)
        {
            if (logFactoryService == null) throw new ArgumentNullException(nameof(logFactoryService));
            _dateTimeInformationService = dateTimeInformationService ?? throw new ArgumentNullException(nameof(dateTimeInformationService));
            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));

            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        public void Add(Contact contact)
        {
            // The store is fetched outside the try, so a failure to obtain it is not logged by
            // this method and reaches the caller directly.
            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);
            try
            {
                // A caller-supplied non-empty Id is kept; Guid.Empty counts as unset and is
                // replaced by a fresh Guid, so the caller's contact leaves this method carrying
                // the ID that was stored.
                contact.Id = contact.Id != Guid.Empty 
                    ? contact.Id 
                    : Guid.NewGuid();
                // DateTime.MinValue, the default of an unassigned DateTime, marks Created as unset
                // and is replaced by the current time; any other value is stored as given.
                contact.Created = contact.Created != DateTime.MinValue
                    ? contact.Created 
                    : _dateTimeInformationService.Now;
                // Modified is overwritten with the current time on every insert, even when Created
                // was supplied by the caller.
                contact.Modified = _dateTimeInformationService.Now;

                // The insert includes every column, so Id, Created and Modified have to be
                // assigned before the command is built for the new row to carry them.
                var insertCommand = GetDbCommand(databaseStoreService, contact);
                databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(insertCommand);
            }
            catch (Exception exception)
            {
                _logger.Error(exception, $"Failure while storing new patient contact with ID \"{contact.Id}\" (sync).");
                // A bare throw keeps the original exception and its stack trace after the log
                // entry is written.
                throw;
            }
        }

        /// <summary>
        /// Follows the same steps as Add, except that the insert runs through ExecuteNonQueryAsync
        /// with the caller's cancellation token.
        /// </summary>
        public async Task AddAsync(Contact contact, CancellationToken cancellationToken)
        {
            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);
            try
            {
                contact.Id = contact.Id != Guid.Empty
                    ? contact.Id
                    : Guid.NewGuid();
                contact.Created = contact.Created != DateTime.MinValue
                    ? contact.Created
                    : _dateTimeInformationService.Now;
                contact.Modified = _dateTimeInformationService.Now;

                var insertCommand = GetDbCommand(databaseStoreService, contact);
                await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(insertCommand, cancellationToken);
            }
            catch (Exception exception)
            {
                _logger.Error(exception, $"Failure while storing new patient contact with ID \"{contact.Id}\" (async).");
                throw;
            }
        }

        /// <summary>
        /// The command comes from the store's data manipulation service for Contact with all
        /// columns selected, so it writes every mapped property of the contact.
        /// </summary>
        private static IDbCommand GetDbCommand(IProvideDatabaseDataStoreService databaseStoreService, Contact contact)
        {
            if (databaseStoreService == null) throw new ArgumentNullException(nameof(databaseStoreService));
            if (contact == null) throw new ArgumentNullException(nameof(contact));

            var commandBuilderService = databaseStoreService.GetDataManipulationService<Contact>();
            var dmlCommandService = commandBuilderService.UseAllColumns();
            var dbCommand = dmlCommandService.GetInsertCommand(databaseStoreService, contact);
            return dbCommand;
        }
    }
}
