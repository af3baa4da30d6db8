/*
 * Seeds the CommonSystemConfiguration settings when the application initializes. It resolves a
 * seed provider by id, has it build the configuration from the initialization data and stores the
 * result in a transaction on the configurations data store. Everything happens synchronously and
 * the returned task is already completed. If no provider is registered for the id, nothing is
 * written and the transaction is committed empty. Exceptions are logged, rolled back and rethrown
 * to the caller.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.ApplicationManagement.Model;
using QuareVel.AuditTrail.Contracts.Model;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.Seeding;
using QuareVel.SystemConfigurationManagement.Model;

namespace QuareVel.PatientManagement.Services.Seeding;

internal class SeedCommonSystemConfigurationComponentService : ISeedComponentService
{
	private readonly ILogger _logger;

	private readonly ITypeResolverService _typeResolverService;

	private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

	private readonly ISaveConfigurationService<CommonSystemConfiguration> _saveConfigurationService;

	public SeedCommonSystemConfigurationComponentService(ILogFactoryService logFactoryService, ITypeResolverService typeResolverService, IProvideDataStoreFactoryService dataStoreFactoryService, ISaveConfigurationService<CommonSystemConfiguration> saveConfigurationService)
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
	/// The null check comes first, so a null configuration fails before any data store is
	/// requested.
	/// </summary>
	public Task SeedAsync(Guid seedProviderServiceId, ApplicationInitializationConfiguration applicationInitializationConfiguration, CancellationToken cancellationToken)
	{
		if (applicationInitializationConfiguration == null)
		{
			throw new ArgumentNullException("applicationInitializationConfiguration");
		}
		IProvideDataStoreService databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(Signatures.DataStoreConfigurations);
		// Opened before the try block; an exception from starting the transaction bypasses the
		// finally block's commit or rollback.
		databaseStoreService.StartTransaction();
		bool isOperationSuccessful = true;
		try
		{
			// Asking whether the provider is resolvable avoids a resolution exception when no seed
			// exists for this id.
			bool serviceIsResolvable = _typeResolverService.IsResolvable<IProvideComponentSeedService<CommonSystemConfiguration>>(seedProviderServiceId);
			if (!serviceIsResolvable)
			{
				return Task.CompletedTask;
			}
			// The configuration built by the provider is saved as returned; no checks on it happen
			// here.
			_saveConfigurationService.Save(_typeResolverService.Resolve<IProvideComponentSeedService<CommonSystemConfiguration>>(seedProviderServiceId).Get(applicationInitializationConfiguration));
			return Task.CompletedTask;
		}
		catch (DataStoreException ex)
		{
			// Data store failures get their own log message, but handling is otherwise the same as
			// for any exception.
			_logger.Error(ex, "Data store failure while seeding CommonSystemConfiguration component.");
			isOperationSuccessful = false;
			throw;
		}
		catch (Exception ex)
		{
			_logger.Error(ex, "Failure while seeding CommonSystemConfiguration component.");
			isOperationSuccessful = false;
			throw;
		}
		finally
		{
			// Every caught exception clears the flag, so any exception ends in a rollback.
			if (!isOperationSuccessful)
			{
				// Discards whatever the save wrote before the failure.
				databaseStoreService.Rollback();
			}
			else
			{
				// Also runs after the no-provider return, committing a transaction in which
				// nothing was written.
				databaseStoreService.Commit();
			}
		}
	}
}
