using System.Data;
using System.Linq.Expressions;
using QuareVel.Logger.Contracts.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.SiteManagement.Model;
using QuareVel.DataAccessLayer.Contracts.SiteManagement.Services;

namespace QuareVel.DataAccessLayer.Tsql.SiteManagement
{
    /// <summary>
    /// Service to delete an existing site.
    /// </summary>
	internal class SiteDeleteDataAccessService : IDeleteSiteDataAccessService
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

		#endregion Fields


		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="SiteDeleteDataAccessService" /> class.
		/// </summary>
		/// <param name="logFactoryService">Factory to use for creation of a logger.</param>
		/// <param name="dataStoreFactoryService">Provider for data store access.</param>
		/// <exception cref="ArgumentNullException">Thrown when a required parameter is null.</exception>
		/// <exception cref="ArgumentOutOfRangeException">Thrown, when a parameter is out of its expected range.</exception>
		public SiteDeleteDataAccessService(
			ILogFactoryService logFactoryService,
			IProvideDataStoreFactoryService dataStoreFactoryService)
		{
			if (logFactoryService is null)
			{
				throw new ArgumentNullException(nameof(logFactoryService));
			}
			_dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));

			_logger = logFactoryService.Create(Constants.LoggerName);
		}

		#endregion Constructor

		#region Methods

		/// <summary>
		/// Deletes the site with the given <paramref name="siteId"/>.
		/// </summary>
		/// <param name="siteId">ID of the site to delete.</param>
		/// <exception cref="ArgumentOutOfRangeException">Thrown, when a parameter is out of its expected range.</exception>
		public void DeleteSite(Guid siteId)
		{
			// Guid.Empty is rejected before any data store is opened. The command builder repeats
			// the check for direct use.
			if (siteId == Guid.Empty)
			{
				throw new ArgumentOutOfRangeException(nameof(siteId));
			}

			IProvideDatabaseDataStoreService databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
			try
			{
				var dbCommand = GetDeleteUserCommand(databaseStoreService, siteId);
				int affectedRecords = databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(dbCommand);
				// Exactly one row must be removed. Zero means the site was missing, and more than
				// one means Id is not unique. Both cases become a DataStoreException.
				if (affectedRecords != 1)
				{
					throw new DataStoreException("Site could not be deleted");
				}
			}
			catch (Exception ex) when (ex.GetType() != typeof(DataStoreException))
			{
				_logger.Error(ex, $"Failure while deleting site with ID \"{siteId}\".");
				throw;
			}
		}

        /// <summary>
        /// Deletes the site with the given <paramref name="siteId"/>.
        /// </summary>
        /// <param name="siteId">ID of the site to delete.</param>
        /// <param name="cancellationToken">Cancellation token.</param>
        /// <exception cref="ArgumentOutOfRangeException">Thrown, when a parameter is out of its expected range.</exception>
        public async Task DeleteSiteAsync(Guid siteId, CancellationToken cancellationToken)
		{
			if (siteId == Guid.Empty)
			{
				throw new ArgumentOutOfRangeException(nameof(siteId));
			}

			IProvideDatabaseDataStoreService databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
			try
			{
				var dbCommand = GetDeleteUserCommand(databaseStoreService, siteId);
				int affectedRecords = await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(dbCommand, cancellationToken);
				if (affectedRecords != 1)
				{
					throw new DataStoreException("Site could not be deleted");
				}
			}
			catch (Exception ex)
			{
				_logger.Error(ex, $"Failure while deleting site with ID \"{siteId}\" async.");
				throw;
			}
		}

		/// <summary>
		/// Gets the database command to execute.
		/// </summary>
		/// <param name="databaseStoreService">Provided database store service.</param>
		/// <param name="siteId">ID of the site to delete.</param>
		/// <exception cref="ArgumentOutOfRangeException">Thrown, when a parameter is out of its expected range.</exception>
		/// <returns>Returns the database command to execute.</returns>
		private static IDbCommand GetDeleteUserCommand(
			IProvideDatabaseDataStoreService databaseStoreService,
			Guid siteId)
		{
			if (databaseStoreService is null)
			{
				throw new ArgumentNullException(nameof(databaseStoreService));
			}

			if (siteId == Guid.Empty)
			{
				throw new ArgumentOutOfRangeException(nameof(siteId));
			}

            var dmlService = databaseStoreService.GetDataManipulationService<Site>();
            var dbCommand = dmlService
				.WhereColumnValue((u) => u.Id, siteId)
				.GetDeleteCommand(databaseStoreService);

			return dbCommand;
		}

		#endregion Methods
	}
}
