using System.Data;
using QuareVel.Logger.Contracts.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.SiteManagement.Model;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.DataAccessLayer.Contracts.SiteManagement.Services;

namespace QuareVel.DataAccessLayer.Tsql.SiteManagement
{
    /// <summary>
    /// Service to add a new site.
    /// </summary>
    internal class SiteAddDataAccessService : IAddSiteDataAccessService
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
        /// The date time information service.
        /// </summary>
        private readonly IProvideDateTimeInformation _dateTimeInformationService;

        #endregion Fields


        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="SiteAddDataAccessService" /> class.
        /// </summary>
        /// <param name="logFactoryService">Factory to use for creation of a logger.</param>
        /// <param name="dataStoreFactoryService">Provider for data store access.</param>
        /// <param name="dateTimeInformationService">The date time information service.</param>
        /// <exception cref="ArgumentNullException">Thrown when a required parameter is null.</exception>
        /// <exception cref="ArgumentOutOfRangeException">Thrown, when a parameter is out of its expected range.</exception>
        public SiteAddDataAccessService(
			ILogFactoryService logFactoryService,
			IProvideDataStoreFactoryService dataStoreFactoryService,
            IProvideDateTimeInformation dateTimeInformationService)
		{
			if (logFactoryService is null)
			{
				throw new ArgumentNullException(nameof(logFactoryService));
			}
			_dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
			_dateTimeInformationService = dateTimeInformationService ?? throw new ArgumentNullException(nameof(dateTimeInformationService));

			_logger = logFactoryService.Create(Constants.LoggerName);
		}

		#endregion Constructor

		#region Methods

		/// <summary>
		/// Add a new <paramref name="site" />.
		/// </summary>
		/// <param name="site">New site to add.</param>
		/// <exception cref="ArgumentNullException">Thrown when a required parameter is null.</exception>
		public void AddSite(Site site)
		{
			if (site is null)
			{
				throw new ArgumentNullException(nameof(site));
			}

			// The data store is obtained before the try block, so a failure to start it is neither
			// logged here nor wrapped.
			IProvideDatabaseDataStoreService databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
			try
			{
                // A caller-supplied creation time is kept. Only the default value
                // DateTime.MinValue is replaced with the current time, so imported sites keep
                // their original creation stamp.
                site.Created = site.Created > DateTime.MinValue ? site.Created : _dateTimeInformationService.Now;
                // Modified is always overwritten. It becomes the reference value for the
                // optimistic concurrency check of the first later change.
                site.Modified = _dateTimeInformationService.Now;

                var dbCommand = GetDbCommand(databaseStoreService, site);
				databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(dbCommand);
			}
			catch (Exception ex)
			{
				// Every failure is logged and then rethrown unchanged, so callers still see the
				// original exception type and stack trace.
				_logger.Error(ex, "Failure while storing new site.");
				throw;
			}
		}

		/// <summary>
		/// Add a new <paramref name="site" />.
		/// </summary>
		/// <param name="site">New site to add.</param>
		/// <param name="cancellationToken">Cancellation token.</param>
		/// <exception cref="ArgumentNullException">Thrown when a required parameter is null.</exception>
		public async Task AddSiteAsync(Site site, CancellationToken cancellationToken)
		{
			if (site is null)
			{
				throw new ArgumentNullException(nameof(site));
			}

			IProvideDatabaseDataStoreService databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
			try
			{
                // Same creation-time rule as in the synchronous path: only DateTime.MinValue is
                // replaced. Both paths must stay aligned.
                site.Created = site.Created > DateTime.MinValue ? site.Created : _dateTimeInformationService.Now;
                site.Modified = _dateTimeInformationService.Now;

                var dbCommand = GetDbCommand(databaseStoreService, site);
				// Cancellation surfaces as an exception from the execution service and is logged
				// like any other failure before it is rethrown.
				await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(dbCommand, cancellationToken);
			}
			catch (Exception ex)
			{
				_logger.Error(ex, "Failure while storing new site async.");
				throw;
			}
		}

		/// <summary>
		/// Gets the database command to execute.
		/// </summary>
		/// <param name="databaseStoreService">Provided database store service.</param>
		/// <param name="site">New site to add.</param>
		/// <exception cref="ArgumentNullException">Thrown when a required parameter is null.</exception>
		/// <returns>Returns the database command to execute.</returns>
		private static IDbCommand GetDbCommand(IProvideDatabaseDataStoreService databaseStoreService, Site site)
		{
			if (databaseStoreService is null)
			{
				throw new ArgumentNullException(nameof(databaseStoreService));
			}

			if (site is null)
			{
				throw new ArgumentNullException(nameof(site));
			}

            // All columns, including Id and Created, are inserted, so the site must already carry
            // its identifier before this call.
            var dmlService = databaseStoreService.GetDataManipulationService<Site>();
            var dbCommand = dmlService
                .UseAllColumns()
                .GetInsertCommand(databaseStoreService, site);            

            return dbCommand;
		}

		#endregion Methods
	}
}
