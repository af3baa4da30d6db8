using System.Data;
using System.Linq.Expressions;
using QuareVel.Logger.Contracts.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.SiteManagement.Model;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.DataAccessLayer.Contracts.SiteManagement.Services;
using QuareVel.DataAccessLayer.Contracts.Common;

namespace QuareVel.DataAccessLayer.Tsql.SiteManagement
{
	/// <summary>
	/// Service to change a site.
	/// </summary>
	internal class SiteChangeDataAccessService : IChangeSiteDataAccessService
	{
        #region Fields

        /// <summary>
        /// Logger to use.
        /// </summary>
		private readonly ILogger _logger;

		/// <summary>
		/// Provider for data store access.
		/// </summary>
		private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

        /// <summary>
        /// The concurrency check service.
        /// </summary>
        private readonly IProvideUniqueEntityConcurrencyDetectionService<Site> _concurrencyCheckService;

        /// <summary>
        /// The date time information service.
        /// </summary>
        private readonly IProvideDateTimeInformation _dateTimeInformationService;

        #endregion Fields


        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="SiteChangeDataAccessService" /> class.
        /// </summary>
        /// <param name="logFactoryService">Factory to use for creation of a logger.</param>
        /// <param name="dataStoreFactoryService">Provider for data store access.</param>
        /// <param name="concurrencyCheckService">The concurrency check service.</param>
        /// <param name="dateTimeInformationService">The date time information service.</param>
        /// <exception cref="ArgumentNullException">Thrown when a required parameter is null.</exception>
        /// <exception cref="ArgumentOutOfRangeException">Thrown, when a parameter is out of its expected range.</exception>
        public SiteChangeDataAccessService(
			ILogFactoryService logFactoryService,
			IProvideDataStoreFactoryService dataStoreFactoryService,
            IProvideUniqueEntityConcurrencyDetectionService<Site> concurrencyCheckService,
            IProvideDateTimeInformation dateTimeInformationService)
		{
			if (logFactoryService is null)
			{
				throw new ArgumentNullException(nameof(logFactoryService));
			}
			_dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
			_concurrencyCheckService = concurrencyCheckService ?? throw new ArgumentNullException(nameof(concurrencyCheckService));
            _dateTimeInformationService = dateTimeInformationService ?? throw new ArgumentNullException(nameof(dateTimeInformationService));

			_logger = logFactoryService.Create(Constants.LoggerName);
		}

		#endregion Constructor

		#region Methods

		/// <summary>
		/// Change the <paramref name="site"/>.
		/// </summary>
		/// <param name="site">Site to change.</param>
		/// <exception cref="ArgumentNullException">Thrown when a required parameter is null.</exception>
		public void ChangeSite(Site site)
		{
			if (site is null)
			{
				throw new ArgumentNullException(nameof(site));
			}

			IProvideDatabaseDataStoreService databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
			try
			{
                // The Modified value the caller loaded is captured before it is overwritten. The
                // update only matches if the stored row still holds exactly this value. For
                // example, if another change already stored a newer time, zero rows match.
                var concurrencyCheckDate = site.Modified;
                // The new Modified value is written with the update and becomes the check value
                // for the next change.
                site.Modified = _dateTimeInformationService.Now;

                var dbCommand = GetUpdateSiteCommand(databaseStoreService, site, concurrencyCheckDate);

				int affectedRecords = databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(dbCommand);
                // The check happens inside the try block, so any unexpected failure during the
                // concurrency lookup is also logged.
                ThrowExceptionIfUpdateFailed(site, affectedRecords, concurrencyCheckDate);
			}
			catch (Exception ex) when (ex.GetType() != typeof(DataStoreException) && ex.GetType() != typeof(DataStoreConcurrencyException))
			{
				_logger.Error(ex, "Failure while storing site.");
				throw;
			}
		}

        /// <summary>
        /// Change the <paramref name="site"/>.
        /// </summary>
        /// <param name="site">Site to change.</param>
        /// <param name="cancellationToken">Cancellation token.</param>
        /// <exception cref="ArgumentNullException">Thrown when a required parameter is null.</exception>
        public async Task ChangeSiteAsync(Site site, CancellationToken cancellationToken)
		{
			if (site is null)
			{
				throw new ArgumentNullException(nameof(site));
			}

			IProvideDatabaseDataStoreService databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
			try
			{
                var concurrencyCheckDate = site.Modified;
                site.Modified = _dateTimeInformationService.Now;

                var dbCommand = GetUpdateSiteCommand(databaseStoreService, site, concurrencyCheckDate);

				int affectedRecords = await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(dbCommand, cancellationToken);
                // Same result check as in the synchronous path. Zero rows triggers a second lookup
                // to distinguish a conflict from a missing row.
                ThrowExceptionIfUpdateFailed(site, affectedRecords, concurrencyCheckDate);
			}
			catch (Exception ex) when (ex.GetType() != typeof(DataStoreException) && ex.GetType() != typeof(DataStoreConcurrencyException))
			{
				_logger.Error(ex, "Failure while storing site async.");
				throw;
			}
		}

		/// <summary>
		/// Gets the update database command to execute.
		/// </summary>
		/// <param name="databaseStoreService">Provided database store service.</param>
		/// <param name="site">Site to change.</param>
        /// <param name="concurrencyCheckDate">Optional date for the optimistic concurrency check.</param>
        /// <exception cref="ArgumentNullException">Thrown when a required parameter is null.</exception>
        /// <returns>Returns the update database command to execute.</returns>
        private static IDbCommand GetUpdateSiteCommand(IProvideDatabaseDataStoreService databaseStoreService, Site site, DateTime? concurrencyCheckDate)
		{
			if (databaseStoreService is null)
			{
				throw new ArgumentNullException(nameof(databaseStoreService));
			}

			if (site is null)
			{
				throw new ArgumentNullException(nameof(site));
			}

            var dmlService = databaseStoreService.GetDataManipulationService<Site>();
            var dbCommand = dmlService
                .UseAllColumns()
				.IgnoreColumn(s => s.Id)
                .IgnoreColumn((u) => u.Created)
                .WhereColumnValue((u) => u.Id, site.Id)
                .WhereColumnValue((u) => u.Modified, concurrencyCheckDate)
                .GetUpdateCommand(databaseStoreService, site);

            return dbCommand;
		}

		/// <summary>
		/// Throws an exception, if the update failed.
		/// </summary>
		/// <param name="site">Site to change.</param>
		/// <param name="affectedRecords">Amount of the records that have been affected.</param>
        /// <param name="concurrencyCheckDate">Date for the optimistic concurrency check.</param>
        /// <exception cref="ArgumentOutOfRangeException">Thrown when a parameter has an invalid value.</exception>
        private void ThrowExceptionIfUpdateFailed(Site site, int affectedRecords, DateTime concurrencyCheckDate)
		{
			// A negative count cannot come from a matched update. It is rejected as invalid input
			// rather than treated as zero.
			if (affectedRecords < 0)
			{
				throw new ArgumentOutOfRangeException(nameof(affectedRecords));
			}

			if (affectedRecords == 0)
			{
                Exception ex;
                // Zero affected rows is ambiguous. The detection service decides whether the row
                // exists with a different change time (a conflict) or does not exist at all.
                if (_concurrencyCheckService.HasConcurrencyIssue(site, concurrencyCheckDate, DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations))
                {
                    ex = new DataStoreConcurrencyException();
                }
                else
                {
                    ex = new DataStoreException("The record that shall be updated doesn't exist.");
                }

                // The exception is logged here because the caller's filter skips both of these
                // types.
                _logger.Error(ex);
				throw ex;
			}
			else if (affectedRecords > 1)
			{
				// More than one match would mean Id is not unique. The caller's filter skips this
				// exception, so it is not logged.
				throw new DataStoreException("Multiple records have been updated instead of one record only!");
			}
		}

		#endregion Methods
	}
}
