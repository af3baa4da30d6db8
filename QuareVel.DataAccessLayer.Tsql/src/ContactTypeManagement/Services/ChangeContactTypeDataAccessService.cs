using System;
using System.Data;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.DML;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.DataAccessLayer.Contracts.Common;
using QuareVel.DataAccessLayer.Contracts.ContactTypeManagement.Services;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement.Model;

namespace QuareVel.DataAccessLayer.Tsql.ContactTypeManagement.Services
{
  internal partial class ChangeContactTypeDataAccessService : IChangeContactTypeDataAccessService
  {
    /// <summary>	The logger. </summary>
    private readonly ILogger _logger;

    /// <summary>	The data store factory service. </summary>
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

    /// <summary>	The database concurrency check service. </summary>
    private readonly IProvideUniqueEntityConcurrencyDetectionService<ContactType> _concurrencyCheckService;

    /// <summary>	Date/Time-information service. </summary>
    private readonly IProvideDateTimeInformation _dateTimeInformationService;

    /// <summary>
    /// Changes contact types with optimistic concurrency: the update only matches the row whose
    /// Modified equals the value the caller loaded.
    /// </summary>
    public ChangeContactTypeDataAccessService(
      ILogFactoryService logFactoryService,
      IProvideDataStoreFactoryService dataStoreFactoryService,
      IProvideUniqueEntityConcurrencyDetectionService<ContactType> concurrencyCheckService,
      IProvideDateTimeInformation dateTimeInformationService)
    {
      if (logFactoryService == null)
      {
        throw new ArgumentNullException(nameof(logFactoryService));
      }

      _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
      _concurrencyCheckService = concurrencyCheckService ?? throw new ArgumentNullException(nameof(concurrencyCheckService));
      _dateTimeInformationService = dateTimeInformationService ?? throw new ArgumentNullException(nameof(dateTimeInformationService));

      _logger = logFactoryService.Create(Constants.LoggerName);
    }

    /// <summary>Changes an existing contact type test.</summary>
    /// <param name="contactType">The contact type test.</param>
    public void Change(ContactType contactType)
    {
      if (contactType == null)
      {
        throw new ArgumentNullException(nameof(contactType));
      }

      var dataStorageProvider = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

      try
      {
        // The Modified value the caller loaded must be captured before it is overwritten, because
        // it is the value the WHERE clause compares against.
        var concurrencyCheckDate = contactType.Modified;
        // The caller's object keeps the new timestamp even when the update then fails.
        contactType.Modified = _dateTimeInformationService.Now;

        var updateCommand = GetUpdateCommand(dataStorageProvider, contactType, concurrencyCheckDate);

        var affectedRecords = dataStorageProvider.GetDbCommandExecutionService().ExecuteNonQuery(updateCommand);

        ThrowExceptionIfUpdateFailed(contactType, affectedRecords, concurrencyCheckDate);
      }
      catch (Exception ex) when (ex.GetType() != typeof(DataStoreException) && ex.GetType() != typeof(DataStoreConcurrencyException))
      {
        _logger.Error(ex, "Failure while storing contact type.");
        throw;
      }
    }

    /// <summary>Gets an update command.</summary>
    /// <param name="databaseStoreService">The database store service.</param>
    /// <param name="contactType">The contact type test.</param>
    /// <param name="concurrencyCheckDate">The concurrency check date.</param>
    /// <returns>The update command.</returns>
    private static IDbCommand GetUpdateCommand(IProvideDatabaseDataStoreService databaseStoreService, ContactType contactType, DateTime concurrencyCheckDate)
    {
      if (databaseStoreService == null)
      {
        throw new ArgumentNullException(nameof(databaseStoreService));
      }

      if (contactType == null)
      {
        throw new ArgumentNullException(nameof(contactType));
      }

      IProvideDataManipulationCommandService<ContactType> dbCommandHandler =
        databaseStoreService.GetDataManipulationService<ContactType>();

      // Id and Created are excluded from SET so an update can never change the key or the creation
      // time.
      var selectCommand =
        dbCommandHandler
          .UseAllColumns()
          .IgnoreColumn(s => s.Id)
          .IgnoreColumn(u => u.Created)
          .WhereColumnValue(u => u.Id, contactType.Id)
          .WhereColumnValue(u => u.Modified, concurrencyCheckDate)
          .GetUpdateCommand(databaseStoreService, contactType);

      return selectCommand;
    }

    /// <summary>Throw exception if update failed.</summary>
    /// <param name="contactType">The contact type test.</param>
    /// <param name="affectedRecords">The affected records.</param>
    /// <param name="concurrencyCheckDate">The concurrency check date.</param>
    /// <exception cref="ArgumentOutOfRangeException">Thrown when one or more arguments are outside the required range.</exception>
    /// <exception cref="DataStoreConcurrencyException">Thrown when a Data Store Concurrency error condition occurs.</exception>
    /// <exception cref="DataStoreException">Thrown when a Data Store error condition occurs.</exception>
    private void ThrowExceptionIfUpdateFailed(ContactType contactType, int affectedRecords, DateTime concurrencyCheckDate)
    {
      if (affectedRecords < 0)
      {
        throw new ArgumentOutOfRangeException(nameof(affectedRecords));
      }

      // Zero rows means either a concurrent edit or a missing row; a second query tells the two
      // apart.
      if (affectedRecords == 0)
      {
        // Check if concurrency has changed
        Exception exception;

        // Example: the row was loaded with Modified 10:00 and another user saved it at 10:05; the
        // WHERE clause on 10:00 misses, so this reports a concurrency conflict rather than a
        // missing row.
        if (_concurrencyCheckService.HasConcurrencyIssue(contactType, concurrencyCheckDate, DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations))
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

      // More than one affected row means Id did not select a single record; the update has already
      // been executed when this throws.
      if (affectedRecords > 1)
      {
        throw new DataStoreException("Multiple records have been updated instead of one record only!");
      }
    }
  }
}
