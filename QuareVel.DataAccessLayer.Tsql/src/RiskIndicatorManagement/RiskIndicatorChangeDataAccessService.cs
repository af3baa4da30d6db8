using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.DML;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.DataAccessLayer.Contracts.Common;
using QuareVel.DataAccessLayer.Contracts.RiskIndicatorManagement.Services;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.RiskIndicatorManagement.Model;
using System;
using System.Data;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Tsql.RiskIndicatorManagement;

/// <summary>
/// Represents the data access service to store a risk indicator.
/// </summary>
/// <seealso cref="IChangeRiskIndicatorDataAccessService" />
internal class RiskIndicatorChangeDataAccessService
   : IChangeRiskIndicatorDataAccessService
{
   #region Fields

   private readonly ILogger _logger;
   private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
   private readonly IProvideUniqueEntityConcurrencyDetectionService<RiskIndicator> _concurrencyCheckService;
   private readonly IProvideDateTimeInformation _dateTimeInformationService;

   #endregion

   #region Constructors

   /// <summary>
   /// Initializes a new instance of the <see cref="RiskIndicatorChangeDataAccessService"/> class.
   /// </summary>
   /// <param name="logFactoryService">The log factory service.</param>
   /// <param name="dataStoreFactoryService">The data store factory service.</param>
   /// <param name="concurrencyCheckService">The concurrency check service.</param>
   /// <param name="dateTimeInformationService">The date time information service.</param>
   /// <exception cref="ArgumentNullException">
   /// logFactoryService
   /// or
   /// dataStoreFactoryService
   /// or
   /// concurrencyCheckService
   /// or
   /// dateTimeInformationService
   /// </exception>
   public RiskIndicatorChangeDataAccessService(ILogFactoryService logFactoryService,
      IProvideDataStoreFactoryService dataStoreFactoryService,
      IProvideUniqueEntityConcurrencyDetectionService<RiskIndicator> concurrencyCheckService,
      IProvideDateTimeInformation dateTimeInformationService)
   {
      // The logger is created last, after every argument has been checked, so a failed
      // construction never creates a logger.
      if (logFactoryService is null)
      {
         throw new ArgumentNullException(nameof(logFactoryService));
      }

      _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
      _concurrencyCheckService = concurrencyCheckService ?? throw new ArgumentNullException(nameof(concurrencyCheckService));
      _dateTimeInformationService = dateTimeInformationService ?? throw new ArgumentNullException(nameof(dateTimeInformationService));
      _logger = logFactoryService.Create(Constants.LoggerName);
   }

   #endregion

   #region IChangeRiskIndicatorDataAccessService Members

   /// <summary>
   /// Changes the existing risk indicator.
   /// </summary>
   /// <param name="riskIndicator">The risk indicator.</param>
   /// <exception cref="ArgumentNullException">riskIndicator</exception>
   /// <exception cref="ArgumentOutOfRangeException">
   /// Affeceted records has an invalid negative value.
   /// </exception>
   /// <exception cref="DataStoreConcurrencyException">
   /// An update conflict has been detected.
   /// </exception>
   /// <exception cref="DataStoreException">
   /// The record doesn't exist
   /// or
   /// Multiple records have been updated instead of one record only!
   /// </exception>
   public void ChangeRiskIndicator(RiskIndicator riskIndicator)
   {
      if (riskIndicator is null)
      {
         throw new ArgumentNullException(nameof(riskIndicator));
      }

      var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(
         DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

      try
      {
         // The old Modified value must be captured before it is overwritten; it is the value the
         // WHERE clause matches, so an edit made by someone else since loading leaves no row to
         // update.
         var concurrencyCheckDate = riskIndicator.Modified;

         // The new timestamp is written to the caller's object before the update runs, so it stays
         // changed even when the update fails or conflicts.
         riskIndicator.Modified = _dateTimeInformationService.Now;
         var updateCommand = GetUpdateRiskIndicatorCommand(databaseStoreService, riskIndicator, concurrencyCheckDate);
         var affectedRecords = databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(updateCommand);
         ThrowExceptionIfUpdateFailed(riskIndicator, affectedRecords, concurrencyCheckDate);
      }
      catch (Exception x) when (x.GetType() != typeof(DataStoreException) && x.GetType() != typeof(DataStoreConcurrencyException))
      {
         _logger.Error(x, "Failure while storing riskIndicator.");
         throw;
      }
   }

   /// <summary>
   /// Changes the specified risk indicator asynchronous.
   /// </summary>
   /// <param name="riskIndicator">The risk indicator.</param>
   /// <param name="cancellationToken">The cancellation token.</param>
   /// <returns></returns>
   /// <exception cref="ArgumentNullException">riskIndicator</exception>
   /// <exception cref="ArgumentOutOfRangeException">
   /// Affeceted records has an invalid negative value.
   /// </exception>
   /// <exception cref="DataStoreConcurrencyException">
   /// An update conflict has been detected.
   /// </exception>
   /// <exception cref="DataStoreException">
   /// The record doesn't exist
   /// or
   /// Multiple records have been updated instead of one record only!
   /// </exception>
   public async Task ChangeRiskIndicatorAsync(RiskIndicator riskIndicator, CancellationToken cancellationToken)
   {
      if (riskIndicator is null)
      {
         throw new ArgumentNullException(nameof(riskIndicator));
      }

      var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(
         DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

      try
      {
         var concurrencyCheckDate = riskIndicator.Modified;

         riskIndicator.Modified = _dateTimeInformationService.Now;
         var updateCommand = GetUpdateRiskIndicatorCommand(databaseStoreService, riskIndicator, concurrencyCheckDate);
         var affectedRecords = await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(updateCommand, cancellationToken);
         ThrowExceptionIfUpdateFailed(riskIndicator, affectedRecords, concurrencyCheckDate);
      }
      catch (Exception x) when (x.GetType() != typeof(DataStoreException) && x.GetType() != typeof(DataStoreConcurrencyException))
      {
         _logger.Error(x, "Failure while storing riskIndicator async.");
         throw;
      }
   }
   #endregion

   #region Methods

   /// <summary>
   /// Gets the update risk indicator command.
   /// </summary>
   /// <param name="databaseStoreService">The database store service.</param>
   /// <param name="riskIndicator">The risk indicator.</param>
   /// <param name="concurrencyCheckDate">The concurrency check date.</param>
   /// <returns></returns>
   /// <exception cref="ArgumentNullException">
   /// databaseStoreService
   /// or
   /// riskIndicator
   /// </exception>
   private static IDbCommand GetUpdateRiskIndicatorCommand(IProvideDatabaseDataStoreService databaseStoreService,
      RiskIndicator riskIndicator,
      DateTime? concurrencyCheckDate)
   {
      if (databaseStoreService is null)
      {
         throw new ArgumentNullException(nameof(databaseStoreService));
      }

      if (riskIndicator is null)
      {
         throw new ArgumentNullException(nameof(riskIndicator));
      }

      var manipulationService = databaseStoreService.GetDataManipulationService<RiskIndicator>();

      // Id and Created are left out of the SET list so an update can never move the row or rewrite
      // its creation time; the two WHERE filters together make this an optimistic concurrency
      // check.
      var updateCommand = manipulationService
         .UseAllColumns()
         .IgnoreColumn(s => s.Id)
         .IgnoreColumn(u => u.Created)
         .WhereColumnValue(u => u.Id, riskIndicator.Id)
         .WhereColumnValue(u => u.Modified, concurrencyCheckDate)
         .GetUpdateCommand(databaseStoreService, riskIndicator);

      return updateCommand;
   }

   /// <summary>
   /// Throws the exception if update failed.
   /// </summary>
   /// <param name="riskIndicator">The risk indicator.</param>
   /// <param name="affectedRecords">The affected records.</param>
   /// <param name="concurrencyCheckDate">The concurrency check date.</param>
   /// <exception cref="ArgumentOutOfRangeException">
   /// Affeceted records has an invalid negative value.
   /// </exception>
   /// <exception cref="DataStoreConcurrencyException">
   /// An update conflict has been detected.
   /// </exception>
   /// <exception cref="DataStoreException">
   /// The record doesn't exist
   /// or
   /// Multiple records have been updated instead of one record only!
   /// </exception>
   private void ThrowExceptionIfUpdateFailed(RiskIndicator riskIndicator, int affectedRecords, DateTime concurrencyCheckDate)
   {
      // The row count returned by ExecuteNonQuery is never negative for an UPDATE unless row
      // counting is turned off, so a negative value is treated as an invalid argument.
      if (affectedRecords < 0)
      {
         throw new ArgumentOutOfRangeException(nameof(affectedRecords));
      }

      // Zero rows means either the Modified value no longer matches or the Id is gone. A second
      // lookup through the concurrency service tells the two apart, so the caller gets a conflict
      // error only when the row still exists.
      if (affectedRecords == 0)
      {
         Exception ex;

         if (_concurrencyCheckService.HasConcurrencyIssue(riskIndicator, concurrencyCheckDate,
            DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations))
         {
            ex = new DataStoreConcurrencyException();
         }
         else
         {
            ex = new DataStoreException("The record that shall be updated doesn't exist.");
         }

         _logger.Error(ex);
         throw ex;
      }

      // More than one row can only match if Id is not unique in the table. This case is thrown
      // without being logged.
      if (affectedRecords > 1)
      {
         throw new DataStoreException("Multiple records have been updated instead of one record only!");
      }
   }
   #endregion
}
