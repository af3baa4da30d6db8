/*
 * Inserts a ContactType row into the database store selected by the Tsql data store
 * configurations, either synchronously or asynchronously. Add and AddAsync each start a store
 * through the factory, stamp the entity's timestamps, let GetDbCommand build an insert over all
 * columns, then execute it. Failures are logged with the entity's ContactId and rethrown
 * unchanged. The Modified value written here is the one the change service later matches on for
 * its concurrency check.
 */
using System;
using System.Data;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.DML;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.DataAccessLayer.Contracts.ContactTypeManagement.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement.Model;

namespace QuareVel.DataAccessLayer.Tsql.ContactTypeManagement.Services
{
  internal class AddContactTypeDataAccessService : IAddContactTypeDataAccessService
  {
    private readonly ILogger _logger;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    private readonly IProvideDateTimeInformation _dateTimeInformationService;

    public AddContactTypeDataAccessService(
      ILogFactoryService logFactoryService,
      IProvideDataStoreFactoryService dataStoreFactoryService,
      IProvideDateTimeInformation dateTimeInformationService)
    {
      if (logFactoryService == null)
      {
        throw new ArgumentNullException(nameof(logFactoryService));
      }

      _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
      _dateTimeInformationService = dateTimeInformationService ?? throw new ArgumentNullException(nameof(dateTimeInformationService));

      _logger = logFactoryService.Create(Constants.LoggerName);
    }

    /// <summary>Adds a contact type test.</summary>
    /// <param name="contactType">The contact type test.</param>
    public void Add(ContactType contactType)
    {
      // The store is started before the try block, so a failure while starting it is not logged
      // here and reaches the caller directly.
      var dataStorageProvider = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

      try
      {
        // Created is kept when the caller already set it, and replaced by the current time only
        // while it still holds DateTime.MinValue, the default of an unset DateTime. Modified is
        // always overwritten. Both changes stay on the caller's object even if the insert then
        // fails.
        contactType.Created = contactType.Created != DateTime.MinValue ? contactType.Created : _dateTimeInformationService.Now;
        contactType.Modified = _dateTimeInformationService.Now;

        var insertCommand = GetDbCommand(dataStorageProvider, contactType);

        // The affected row count is not inspected here, unlike in the change and delete services.
        dataStorageProvider.GetDbCommandExecutionService().ExecuteNonQuery(insertCommand);
      }
      catch (Exception ex)
      {
        _logger.Error(ex, $"Failure while storing contact type test with ID \"{contactType.ContactId}\"(sync).");
        // A bare throw rethrows the same exception with its original stack trace after logging.
        throw;
      }
    }

    /// <summary>Adds a contact type asynchronously.</summary>
    /// <param name="contactType">The contact type.</param>
    /// <param name="cancellationToken">A cancellation token.</param>
    public async Task AddAsync(ContactType contactType, CancellationToken cancellationToken)
    {
      var dataStorageProvider = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
      
      try
      {
        contactType.Created = contactType.Created != DateTime.MinValue ? contactType.Created : _dateTimeInformationService.Now;
        contactType.Modified = _dateTimeInformationService.Now;

        var insertCommand = GetDbCommand(dataStorageProvider, contactType);

        // The token reaches only the execution; starting the store and building the command run
        // without it.
        await dataStorageProvider.GetDbCommandExecutionService().ExecuteNonQueryAsync(insertCommand, cancellationToken);
      }
      
      catch (Exception ex)
      {
        _logger.Error(ex, $"Failure while storing contact type test with ID \"{contactType.ContactId}\"(async).");
        throw;
      }
    }

    /// <summary>Gets a database command.</summary>
    /// <param name="databaseStoreService">The database store service.</param>
    /// <param name="contactType">The contact type.</param>
    /// <returns>The database command.</returns>
    private static IDbCommand GetDbCommand(IProvideDatabaseDataStoreService databaseStoreService, ContactType contactType)
    {
      if (databaseStoreService == null)
      {
        throw new ArgumentNullException(nameof(databaseStoreService));
      }

      if (contactType == null)
      {
        throw new ArgumentNullException(nameof(contactType));
      }

      // Get a service instance that can build simple insert, select, update and delete queries
      // without coding them manually.
      IProvideDataManipulationCommandService<ContactType> dbCommandHandler = databaseStoreService.GetDataManipulationService<ContactType>();

      // All columns are used, so the insert carries every column value from the entity as it
      // stands, including the timestamps set by the calling method.
      IDbCommand insertCommand =
        dbCommandHandler
          .UseAllColumns()
          .GetInsertCommand(databaseStoreService, contactType);

      return insertCommand;
    }
  }
}
