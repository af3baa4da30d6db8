/*
 * Seeds the AuditTrailConfigurationSettings configuration at application initialization. A seed
 * provider is looked up by id and asked for settings derived from the initialization
 * configuration. The result is saved in one transaction on the configurations data store. The
 * method does its work synchronously and hands back a completed task. With no provider under that
 * id it saves nothing and commits. Any failure is logged, rolled back and rethrown.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.ApplicationManagement.Model;
using QuareVel.AuditTrail.Contracts.Model;
using QuareVel.AuditTrail.Contracts.Model.Settings;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.Seeding;

namespace QuareVel.PatientManagement.Services.Seeding;

internal class SeedAuditTrailConfigurationComponentService : ISeedComponentService
{
	private readonly ILogger _logger;

	private readonly ITypeResolverService _typeResolverService;

	private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

	private readonly ISaveConfigurationService<AuditTrailConfigurationSettings> _saveConfigurationService;

	public SeedAuditTrailConfigurationComponentService(ILogFactoryService logFactoryService, ITypeResolverService typeResolverService, IProvideDataStoreFactoryService dataStoreFactoryService, ISaveConfigurationService<AuditTrailConfigurationSettings> saveConfigurationService)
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
	/// A null initialization configuration throws before the transaction is started, leaving the
	/// store untouched.
	/// </summary>
	public Task SeedAsync(Guid seedProviderServiceId, ApplicationInitializationConfiguration applicationInitializationConfiguration, CancellationToken cancellationToken)
	{
		if (applicationInitializationConfiguration == null)
		{
			throw new ArgumentNullException("applicationInitializationConfiguration");
		}
		IProvideDataStoreService databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(Signatures.DataStoreConfigurations);
		// Started outside the try block, so an exception from starting skips the finally block's
		// commit or rollback entirely.
		databaseStoreService.StartTransaction();
		bool isOperationSuccessful = true;
		try
		{
			// A missing provider is treated as nothing to seed; returning here still runs the
			// finally block, which commits.
			bool serviceIsResolvable = _typeResolverService.IsResolvable<IProvideComponentSeedService<AuditTrailConfigurationSettings>>(seedProviderServiceId);
			if (!serviceIsResolvable)
			{
				return Task.CompletedTask;
			}
			// Resolves the provider, builds the settings from the initialization configuration and
			// saves them, all inside the open transaction.
			_saveConfigurationService.Save(_typeResolverService.Resolve<IProvideComponentSeedService<AuditTrailConfigurationSettings>>(seedProviderServiceId).Get(applicationInitializationConfiguration));
			return Task.CompletedTask;
		}
		catch (DataStoreException ex)
		{
			// Logged separately from other failures so data store problems can be told apart in
			// the log; the exception is still rethrown.
			_logger.Error(ex, "Data store failure while seeding AuditTrailConfigurationSettings component.");
			isOperationSuccessful = false;
			throw;
		}
		catch (Exception ex)
		{
			_logger.Error(ex, "Failure while seeding AuditTrailConfigurationSettings component.");
			isOperationSuccessful = false;
			throw;
		}
		finally
		{
			// Every caught exception clears the flag, so the transaction is rolled back then.
			if (!isOperationSuccessful)
			{
				// Reached only through a catch clause; the save done so far is discarded.
				databaseStoreService.Rollback();
			}
			else
			{
				// Reached on both the save path and the no-provider early return.
				databaseStoreService.Commit();
			}
		}
	}
}
