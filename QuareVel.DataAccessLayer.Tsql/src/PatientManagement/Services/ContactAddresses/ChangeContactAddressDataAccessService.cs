using System.Data;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.DataAccessLayer.Contracts.Common;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.ContactAddresses;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement.Model;

namespace QuareVel.DataAccessLayer.Tsql.PatientManagement.Services.ContactAddresses;

/// <summary>
/// This class allows storing contact information into a MS SQL database which has been created using TSQL scripts.
/// </summary>
internal class ChangeContactAddressDataAccessService : IChangeContactAddressDataAccessService
{
    #region Fields

    private readonly ILogger _logger;

    private readonly IProvideDateTimeInformation _dateTimeInformationService;

    private readonly IProvideUniqueEntityConcurrencyDetectionService<ContactAddress> _concurrencyCheckService;

    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

    #endregion

    #region Constructors

    /// <summary>
    /// Instantiates a new object of the type <see cref="ChangeContactAddressDataAccessService"/>.
    /// </summary>
    /// <param name="logFactoryService">An instance of the type <see cref="ILogFactoryService"/> used for creating logger objects.</param>
    /// <param name="dateTimeInformationService">An instance of the type <see cref="IProvideDateTimeInformation"/> used for getting date and time information.</param>
    /// <param name="concurrencyCheckService">An instance of the type <see cref="IProvideUniqueEntityConcurrencyDetectionService{T}"/> that checks whether concurrency violations occurred, i.e. the record has been changed.</param>
    /// <param name="dataStoreFactoryService">An instance of the type <see cref="IProvideDataStoreFactoryService"/> used for creating <see cref="IProvideDataStoreService"/> instances.</param>
    public ChangeContactAddressDataAccessService(ILogFactoryService logFactoryService, IProvideDateTimeInformation dateTimeInformationService, IProvideUniqueEntityConcurrencyDetectionService<ContactAddress> concurrencyCheckService, IProvideDataStoreFactoryService dataStoreFactoryService)
    {
        if (logFactoryService == null)
            throw new ArgumentNullException(nameof(logFactoryService));
        _dateTimeInformationService = dateTimeInformationService ?? throw new ArgumentNullException(nameof(dateTimeInformationService));
        _concurrencyCheckService = concurrencyCheckService ?? throw new ArgumentNullException(nameof(concurrencyCheckService));
        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    #endregion

    #region Methods

    /// <summary>
    /// The method updates the contact address information in our contact address store according to the provided contact address parameters.
    /// <para>Please note: The <see cref="ContactAddress.Modified"/> date will be set to its current value and the entity will be stored with the new modification date. If the <see cref="ContactAddress"/> has been modified, then a concurrency violation will occur.</para>
    /// </summary>
    /// <param name="contactAddress">An instance of the type <see cref="ContactAddress"/> that contains the information that shall be updated in the contact address store.</param>
    public void Change(ContactAddress contactAddress)
    {
        var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

        try
        {
            // The Modified value the caller last read is kept before it is overwritten. The update
            // matches only when the row still holds exactly this value, which is optimistic
            // concurrency.
            var concurrencyCheckDate = contactAddress.Modified;

            // The new time is written to the caller's object before the update runs, so it keeps
            // the new value even when the update fails.
            contactAddress.Modified = _dateTimeInformationService.Now;

            var command = GetDbCommand(databaseStoreService, contactAddress, concurrencyCheckDate);

            var affectedRecords = databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(command);
            ThrowExceptionIfUpdateFailed(contactAddress, affectedRecords, concurrencyCheckDate);
        }
        catch (Exception exception)
        {
            _logger.Error(exception, $"Failure while updating contact address with ID \"{contactAddress.Id}\" (sync).");
            throw;
        }
    }

    /// <summary>
    /// The method asynchronously updates the contact address information in our contact address store according to the provided contact address parameters.
    /// <para>This method is the asynchronous variant of the <see cref="Change"/> method.</para>
    /// <para>Please note: The <see cref="ContactAddress.Modified"/> date will be set to its current value and the entity will be stored with the new modification date. If the <see cref="ContactAddress"/> has been modified, then a concurrency violation will occur.</para>
    /// </summary>
    /// <param name="contactAddress">An instance of the type <see cref="ContactAddress"/> that contains the information that shall be updated in the contact address store.</param>
    /// <param name="cancellationToken">An instance of the type <see cref="CancellationToken"/> used for cancelling the task.</param>
    /// <returns>An instance of the type <see cref="Task"/> suitable for awaiting the asynchronous operation.</returns>
    public async Task ChangeAsync(ContactAddress contactAddress, CancellationToken cancellationToken)
    {
        var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

        try
        {
            var concurrencyCheckDate = contactAddress.Modified;

            contactAddress.Modified = _dateTimeInformationService.Now;

            var command = GetDbCommand(databaseStoreService, contactAddress, concurrencyCheckDate);

            var affectedRecords = await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(command, cancellationToken);
            // The original Modified value is passed on, so a row count of zero can be checked
            // against what the caller read.
            ThrowExceptionIfUpdateFailed(contactAddress, affectedRecords, concurrencyCheckDate);
        }
        catch (Exception exception)
        {
            _logger.Error(exception, $"Failure while updating contact adress with ID \"{contactAddress.Id}\" (async).");
            throw;
        }
    }

    /// <summary>
    /// The method gets the <see cref="IDbCommand"/> to store a contact address into our backing storage.
    /// </summary>
    /// <param name="databaseStoreService">An instance of the type <see cref="IProvideDatabaseDataStoreService"/>.</param>
    /// <param name="contactAddress">An instance of the type <see cref="ContactAddress"/> that shall be stored.</param>
    /// <param name="concurrencyCheckDate">An instance of the type <see cref="DateTime"/> or null, that shall be used for concurrency violation detection.</param>
    /// <returns>The method returns an instance of the type <see cref="IDbCommand"/> that can be used for updating the contact address in our storage.</returns>
    private static IDbCommand GetDbCommand(IProvideDatabaseDataStoreService databaseStoreService, ContactAddress contactAddress, DateTime? concurrencyCheckDate)
    {
        if (databaseStoreService == null)
            throw new ArgumentNullException(nameof(databaseStoreService));
        if (contactAddress == null)
            throw new ArgumentNullException(nameof(contactAddress));

        var dataManipulationService = databaseStoreService.GetDataManipulationService<ContactAddress>();
        // Id and Created are left out of the SET list, so an update never changes them. The WHERE
        // clause matches on both Id and the previous Modified value.
        var command = dataManipulationService.UseAllColumns()
            .IgnoreColumn(s => s.Id)
            .IgnoreColumn(u => u.Created)
            .WhereColumnValue(u => u.Id, contactAddress.Id)
            .WhereColumnValue(u => u.Modified, concurrencyCheckDate)
            .GetUpdateCommand(databaseStoreService, contactAddress);
        return command;
    }

    /// <summary>
    /// The method throws an exception if the update of a record with specific constraints was not successful.
    /// </summary>
    /// <param name="contactAddress">An instance of the type <see cref="ContactAddress"/> that have been updated.></param>
    /// <param name="affectedRecords">An instance of the type <see cref="int"/> that shall indicate how many records have been updated.</param>
    /// <param name="concurrencyCheckDate">An instance of the type <see cref="DateTime"/> that represents the value of the <see cref="ContactAddress.Modified"/> property at the time when the record was last changed.</param>
    private void ThrowExceptionIfUpdateFailed(ContactAddress contactAddress, int affectedRecords, DateTime concurrencyCheckDate)
    {
        if (affectedRecords < 0)
            throw new ArgumentOutOfRangeException(nameof(affectedRecords));

        // Zero rows means the row either changed since it was read or does not exist at all. The
        // concurrency service is queried to tell these two cases apart.
        if (affectedRecords == 0)
        {
            Exception exception;

            // check for concurrency issues
            if (_concurrencyCheckService.HasConcurrencyIssue(contactAddress, concurrencyCheckDate, DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests))
            {
                exception = new DataStoreConcurrencyException();
            }
            else
            {
                exception = new DataStoreException("The record that shall be updated doesn't exist.");
            }

            _logger.Error(exception);
            throw exception;
        }

        // More than one row means the ID did not identify a single record. This is reported only
        // after the change has already been executed.
        if (affectedRecords > 1)
        {
            throw new DataStoreException("Multiple records have been updated instead of one record only!");
        }
    }

    #endregion
}
