/*
 * Seeds the ALGO viewer settings into the configuration data store. It resolves a settings
 * provider by the given id, asks it for a configuration and saves it, all inside one store
 * transaction. The constructor only stores its services and creates a logger. All the work happens
 * in SeedAsync, which runs synchronously and returns an already completed task.
 */
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.ApplicationManagement.Model;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.Seeding;
using QuareVel.TestViewer.Contracts.Model;

namespace QuareVel.TestViewer.Algo.Wpf.Services.Configurations;

internal class SeedAlgoAbrScreeningWpfTestViewerConfigurationService : ISeedComponentService
{
	#region Fields

	private readonly ILogger _logger;
	private readonly ITypeResolverService _typeResolverService;
	private readonly ISaveConfigurationService<AlgoAbrWpfTestViewerConfiguration> _saveConfigurationService;
	private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

	#endregion

	#region Constructors

	public SeedAlgoAbrScreeningWpfTestViewerConfigurationService([NotNull] ILogFactoryService logFactoryService, ITypeResolverService typeResolverService, IProvideDataStoreFactoryService dataStoreFactoryService, ISaveConfigurationService<AlgoAbrWpfTestViewerConfiguration> saveConfigurationService)
	{
		_typeResolverService = typeResolverService;
		_dataStoreFactoryService = dataStoreFactoryService;
		_saveConfigurationService = saveConfigurationService;
		_logger = logFactoryService.Create(Constants.LoggerName);
	}

	#endregion

	#region Public Methods

	public Task SeedAsync(Guid seedProviderServiceId, ApplicationInitializationConfiguration applicationInitializationConfiguration, CancellationToken cancellationToken)
	{
		if(applicationInitializationConfiguration is null)
		{
			throw new ArgumentNullException(nameof(applicationInitializationConfiguration));
		}

		// The transaction is opened before the try, so the finally block always has a store to
		// commit or roll back.
		var dataStore = _dataStoreFactoryService.Get<IProvideDataStoreService>(Signatures.DataStoreConfigurations);
		dataStore.StartTransaction();
		var success = true;
		try
		{
			var isResolvable = _typeResolverService.IsResolvable<IProvideComponentSeedService<AlgoAbrWpfTestViewerConfiguration>>(seedProviderServiceId);
			// An unknown provider id is not treated as an error. The method returns early, and the
			// finally block still commits the empty transaction because success is still true.
			if(!isResolvable)
			{
				return Task.CompletedTask;
			}

			var seedProvider = _typeResolverService.Resolve<IProvideComponentSeedService<AlgoAbrWpfTestViewerConfiguration>>(seedProviderServiceId);

			var defaultConfiguration = seedProvider.Get(applicationInitializationConfiguration);
			_saveConfigurationService.Save(defaultConfiguration);
		}
		catch(DataStoreException exception)
		{
			_logger.Error(exception, "Data store failure while seeding ALGO viewer settings.");
			success = false;
			// Each handler logs the failure and marks the transaction as failed so finally rolls
			// it back, then rethrows to the caller.
			throw;
		}
		catch(SystemException exception)
		{
			_logger.Error(exception, "Failure while seeding ALGO viewer settings.");
			success = false;
			throw;
		}
		finally
		{
			if(!success)
			{
				dataStore.Rollback();
			}
			else
			{
				dataStore.Commit();
			}
		}

		return Task.CompletedTask;
	}

	#endregion
}
