/*
 * Updates an existing patient contact in the DataStorePatientAndTests store using optimistic
 * concurrency. The Modified value the caller holds becomes the check value. The contact is then
 * given a fresh Modified stamp, and the update writes all columns except Id and Created, but only
 * to the row whose Id and old Modified both match. The affected-row count decides the outcome. A
 * count of zero is classified through the concurrency detection service as either a concurrent
 * change or a missing record. Both entry points follow this path, then log and rethrow any
 * failure.
 */
using System;
using System.Data;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.DataAccessLayer.Contracts.Common;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.Contacts;
using QuareVel.PatientManagement.Model;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.DataAccessLayer.Tsql.PatientManagement.Services.Contacts
{
    internal class ChangeContactDataAccessService : IChangeContactDataAccessService
    {
        private readonly ILogger _logger;
        private readonly IProvideDateTimeInformation _dateTimeInformationService;
        private readonly IProvideUniqueEntityConcurrencyDetectionService<Contact> _concurrencyCheckService;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

        public ChangeContactDataAccessService(ILogFactoryService logFactoryService, IProvideDateTimeInformation dateTimeInformationService, IProvideUniqueEntityConcurrencyDetectionService<Contact> concurrencyCheckService, IProvideDataStoreFactoryService dataStoreFactoryService)
        {
            if (logFactoryService == null) throw new ArgumentNullException(nameof(logFactoryService));
            _dateTimeInformationService = dateTimeInformationService ?? throw new ArgumentNullException(nameof(dateTimeInformationService));
            _concurrencyCheckService = concurrencyCheckService ?? throw new ArgumentNullException(nameof(concurrencyCheckService));
            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));

            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        public void Change(Contact contact)
        {
            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);
            try
            {
               // The old stamp has to be captured before it is overwritten, because it is the
               // value the database row should still hold if nobody changed it since the contact
               // was read.
               var concurrencyCheckDate = contact.Modified;
               contact.Modified = _dateTimeInformationService.Now;

               // Example: a contact read with Modified 10:00 and saved at 10:07 yields an update
               // that sets Modified to 10:07 where Id matches and Modified = 10:00. If another
               // save already moved the row to 10:05, no row matches and the count is 0.
               var updateCommand = GetDbCommand(databaseStoreService, contact, concurrencyCheckDate);
               var updatedRecords = databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(updateCommand);
               ThrowExceptionIfUpdateFailed(contact, updatedRecords, concurrencyCheckDate);
            }
            catch (Exception exception)
            {
                _logger.Error(exception, $"Failure while updating contact with ID \"{contact.Id}\" (sync).");
                throw;
            }
        }

        /// <summary>
        /// Mirrors Change with ExecuteNonQueryAsync and the caller's cancellation token; the
        /// row-count check that follows is identical.
        /// </summary>
        public async Task ChangeAsync(Contact contact, CancellationToken cancellationToken)
        {
            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);
            try
            {
                var concurrencyCheckDate = contact.Modified;
                contact.Modified = _dateTimeInformationService.Now;

                var updateCommand = GetDbCommand(databaseStoreService, contact, concurrencyCheckDate);
                var updatedRecords = await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(updateCommand, cancellationToken);
                ThrowExceptionIfUpdateFailed(contact, updatedRecords, concurrencyCheckDate);
            }
            catch (Exception exception)
            {
                _logger.Error(exception, $"Failure while updating contact with ID \"{contact.Id}\" (async).");
                throw;
            }
        }

        /// <summary>
        /// Id and Created are removed from the SET list, so an update never rewrites the key or the
        /// creation time. Id and the old Modified value go into the WHERE clause instead, which
        /// turns a stale stamp into zero affected rows.
        /// </summary>
        private static IDbCommand GetDbCommand(IProvideDatabaseDataStoreService databaseStoreService, Contact contact, DateTime? concurrencyCheckDate)
        {
            if (databaseStoreService == null) throw new ArgumentNullException(nameof(databaseStoreService));
            if (contact == null) throw new ArgumentNullException(nameof(contact));

            var commandBuilderService = databaseStoreService.GetDataManipulationService<Contact>();
            var dmlCommandService = commandBuilderService.UseAllColumns()
                .IgnoreColumn(u => u.Id)
                .IgnoreColumn(u => u.Created)
                .WhereColumnValue(u => u.Id, contact.Id)
                .WhereColumnValue(u => u.Modified, concurrencyCheckDate);
            var dbCommand = dmlCommandService.GetUpdateCommand(databaseStoreService, contact);
            return dbCommand;
        }

        /// <summary>
        /// Maps the row count to an outcome. One row means success. Zero rows raise either a
        /// DataStoreConcurrencyException or a DataStoreException saying the record doesn't exist,
        /// and more than one row raises a DataStoreException. A negative count is rejected as out
        /// of range.
        /// </summary>
        private void ThrowExceptionIfUpdateFailed(Contact contact, int affectedRecords, DateTime concurrencyCheckDate)
        {
            if (affectedRecords < 0) throw new ArgumentOutOfRangeException(nameof(affectedRecords));

            if (affectedRecords == 0)
            {
                Exception exception;
                // Zero rows can mean the record is gone or that its Modified value differs, and
                // the WHERE clause can't tell these apart. The detection service is therefore
                // asked, against the same store key and using the old stamp, which case applies.
                if (_concurrencyCheckService.HasConcurrencyIssue(contact, concurrencyCheckDate, DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests))
                {
                    exception = new DataStoreConcurrencyException();
                }
                else
                {
                    exception = new DataStoreException("The record that shall be updated doesn't exist.");
                }

                // The zero-row exception is logged here and logged again by the caller's catch
                // block before it is rethrown.
                _logger.Error(exception);
                throw exception;
            }

            // More than one row would mean the Id filter matched several records; this case is not
            // logged here, but the caller's catch still logs it.
            if (affectedRecords > 1)
            {
                throw new DataStoreException("Multiple records have been updated instead of one record only!");
            }
        }
    }
}
