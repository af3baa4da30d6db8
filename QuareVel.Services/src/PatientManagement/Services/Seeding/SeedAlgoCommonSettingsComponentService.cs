/*
 * Seeds the AlgoCommonSettings configuration during application initialization. It looks up a seed
 * provider by id, asks it for settings built from the initialization configuration and saves them
 * in a transaction on the configurations data store. The work runs synchronously and the method
 * returns an already completed task. When no provider is registered under the id, nothing is saved
 * and the empty transaction is committed. Failures are logged and rethrown after a rollback.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AuditTrail.Contracts.Model;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.ApplicationManagement.Model;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.InstrumentManagement.Model.Platform.Algo;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.Seeding;

namespace QuareVel.PatientManagement.Services.Seeding;

internal class SeedAlgoCommonSettingsComponentService : ISeedComponentService
{
	private readonly ILogger _logger;

	private readonly ITypeResolverService _typeResolverService;

	private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

	private readonly ISaveConfigurationService<AlgoCommonSettings> _saveConfigurationService;

	public SeedAlgoCommonSettingsComponentService(ILogFactoryService logFactoryService, ITypeResolverService typeResolverService, IProvideDataStoreFactoryService dataStoreFactoryService, ISaveConfigurationService<AlgoCommonSettings> saveConfigurationService)
	{
		if (logFactoryService == null)
		{
			throw new ArgumentNullException("logFactoryService");
		}
		_typeResolverService = typeResolverService ?? throw new ArgumentNullException("typeResolverService");
		_dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException("dataStoreFactoryService");
		_saveConfigurationService = saveConfigurationService ?? throw new ArgumentNullException("saveConfigurationService");
		_logger = logFactoryService.Create(Constants.LoggerName);
	}

	/// <summary>
	/// The null check runs before any store access, so a null configuration throws without opening
	/// a transaction.
	/// </summary>
	public Task SeedAsync(Guid seedProviderServiceId, ApplicationInitializationConfiguration applicationInitializationConfiguration, CancellationToken cancellationToken)
	{
		if (applicationInitializationConfiguration == null)
		{
			throw new ArgumentNullException("applicationInitializationConfiguration");
		}
		IProvideDataStoreService databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(Signatures.DataStoreConfigurations);
		// Started before the try block, so if starting throws, neither commit nor rollback runs.
		databaseStoreService.StartTransaction();
		bool isOperationSuccessful = true;
		try
		{
			// Checking resolvability first turns a missing provider into a quiet no-op instead of
			// a resolution exception.
			bool serviceIsResolvable = _typeResolverService.IsResolvable<IProvideComponentSeedService<AlgoCommonSettings>>(seedProviderServiceId);
			if (!serviceIsResolvable)
			{
				return Task.CompletedTask;
			}
			// The provider's output goes straight to Save; building and validating the settings
			// belong to the provider and the save service.
			_saveConfigurationService.Save(_typeResolverService.Resolve<IProvideComponentSeedService<AlgoCommonSettings>>(seedProviderServiceId).Get(applicationInitializationConfiguration));
			return Task.CompletedTask;
		}
		catch (DataStoreException ex)
		{
			// Data store failures are logged with their own message but otherwise handled the same
			// way as the general case below.
			_logger.Error(ex, "Data store failure while seeding AlgoCommonSettings component.");
			isOperationSuccessful = false;
			// Every exception clears the flag, so the finally block rolls back.
			throw;
		}
		catch (Exception ex)
		{
			_logger.Error(ex, "Failure while seeding AlgoCommonSettings component.");
			isOperationSuccessful = false;
			throw;
		}
		finally
		{
			// Commit covers both the saved settings and the no-provider path, because only the
			// catch clauses clear the flag.
			if (!isOperationSuccessful)
			{
				databaseStoreService.Rollback();
			}
			else
			{
				databaseStoreService.Commit();
			}
		}
	}
}
