/*
 * Stores one typed configuration value per component id and key in the configurations data store.
 * The value is serialized to a string, UTF-8 encoded and Base64 encoded. Within one transaction,
 * any existing rows are loaded and the method then updates, deletes or inserts according to what
 * was found and whether an encoded value exists. Data store failures are rolled back and reported
 * as a failure tuple. All other exceptions are rolled back, logged and rethrown. The synchronous
 * and asynchronous methods follow the same steps; the async one awaits the data access calls with
 * the caller's cancellation token.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.DataAccessLayer.Contracts.SystemConfigurationManagement.Services;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Serialization.Contracts.Services;
using QuareVel.SystemConfigurationManagement.Contracts.Services;
using QuareVel.SystemConfigurationManagement.Model;
using SystemConfiguration = QuareVel.SystemConfigurationManagement.Model.SystemConfiguration;

namespace QuareVel.SystemConfigurationManagement.Services;

/// <summary>
/// T must be a reference type with a parameterless constructor; values are handled only through the
/// serializer and are never inspected here.
/// </summary>
internal class SaveDatabaseSystemConfigurationService<T> : ISaveSystemConfigurationService<T> where T : class, new()
{
    private readonly ILogger _logger;

    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

    private readonly ILoadSystemConfigurationDataAccessService _loadSystemConfigurationDataAccessService;
    private readonly IAddSystemConfigurationAccessService _addSystemConfigurationDataAccessService;
    private readonly IChangeSystemConfigurationDataAccessService _changeSystemConfigurationDataAccessService;
    private readonly IDeleteSystemConfigurationAccessService _deleteSystemConfigurationDataAccessService;
    private readonly IEntitySerializationProviderService<string> _entitySerializationProviderService;

    #region Constructors
    /// <summary>
    /// All dependencies are required; the log factory is used only to create the named logger and
    /// is not kept.
    /// </summary>
    public SaveDatabaseSystemConfigurationService(ILogFactoryService logFactoryService,
        IProvideDataStoreFactoryService dataStoreFactoryService,
        ILoadSystemConfigurationDataAccessService loadSystemConfigurationDataAccessService,
        IAddSystemConfigurationAccessService addSystemConfigurationDataAccessService,
        IChangeSystemConfigurationDataAccessService changeSystemConfigurationDataAccessService,
        IDeleteSystemConfigurationAccessService deleteSystemConfigurationDataAccessService,
        IEntitySerializationProviderService<string> entitySerializationProviderService)
    {
        if (logFactoryService is null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));

        _loadSystemConfigurationDataAccessService = loadSystemConfigurationDataAccessService ?? throw new ArgumentNullException(nameof(loadSystemConfigurationDataAccessService));
        _addSystemConfigurationDataAccessService = addSystemConfigurationDataAccessService ?? throw new ArgumentNullException(nameof(addSystemConfigurationDataAccessService));
        _changeSystemConfigurationDataAccessService = changeSystemConfigurationDataAccessService ?? throw new ArgumentNullException(nameof(changeSystemConfigurationDataAccessService));
        _deleteSystemConfigurationDataAccessService = deleteSystemConfigurationDataAccessService ?? throw new ArgumentNullException(nameof(deleteSystemConfigurationDataAccessService));
        _entitySerializationProviderService = entitySerializationProviderService ?? throw new ArgumentNullException(nameof(entitySerializationProviderService));

        _logger = logFactoryService.Create(Constants.LoggerName);
    }
    #endregion Constructors

    #region AddOrUpdateSystemConfiguration
    /// <summary>
    /// Adds, updates or deletes a system configuration (i.e. an association between a key and a value (with a data type <typeparamref name="T"/>) by either inserting, modifying
    /// or deleting in the system configuration data store / database.
    /// </summary>
    /// <param name="key">The key for which to associate a value.</param>
    /// <param name="value">The value to be serialized and placed in the data store.</param>
    /// <param name="componentId">Identifies the requestor for this configuration.</param>
    /// <returns>(Success, FailureReason) where failure reason may be reported according to <see cref="SystemConfigurationManagementMessageIds"/>.</returns>
    /// <exception cref="ArgumentNullException">If <paramref name="key"/> is null.</exception>
    public (bool, Guid?) AddOrUpdateSystemConfiguration(Guid componentId, string key, T value)
    {
        if (key is null)
        {
            throw new ArgumentNullException(nameof(key));
        }

        // The configurations store is fetched before the try block so the catch handlers can roll
        // back on the same instance.
        var dataStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);
        try
        {
            // A null or whitespace serialization leaves Value null, which selects deletion or no
            // change below. Otherwise, for example, a three-character ASCII string becomes 3 bytes
            // and then 4 Base64 characters with no line breaks.
            var serializedData = _entitySerializationProviderService.Serialize<T>(value);
            byte[]? byteData = null;
            string? base64EncodedData = null;
            if (!string.IsNullOrWhiteSpace(serializedData))
            {
                byteData = Encoding.UTF8.GetBytes(serializedData);
            }

            if (byteData is not null && byteData.Any())
            {
                base64EncodedData = Convert.ToBase64String(byteData, Base64FormattingOptions.None);
            }

            // Id is left unset here; it is filled in below from the existing row or from a new
            // Guid.
            var systemConfiguration = new SystemConfiguration
            {
                ComponentId = componentId,
                Key = key,
                Value = base64EncodedData,
            };
            // The transaction starts after encoding so that the lookup and the following write run
            // inside it together.
            dataStoreService.StartTransaction();
            var systemConfigurations = _loadSystemConfigurationDataAccessService.LoadSystemConfigurations(componentId, key).ToList();

            // A maximum of one configuration setting (i.e. a configuration setting value) is assumed.
            if (systemConfigurations.Count() > 1)
            {
                // ApplicationException is not a DataStoreException, so it reaches the general
                // catch: the transaction is rolled back, the exception is logged and it is
                // rethrown rather than returned as a failure tuple.
                throw new ApplicationException($"Multiple system configurations with ComponentId \"{componentId}\" and Key \"{key}\" found.");
            }
            else if (systemConfigurations.Any())
            {
                // Taking the existing row's Id makes the change or delete target that row instead
                // of creating a new one.
                systemConfiguration.Id = systemConfigurations.First().Id;
                // Value is either null or a non-empty Base64 string, so null here means the
                // serialized value was empty, and the stored setting is removed.
                if (systemConfiguration.Value is not null)
                {
                    _changeSystemConfigurationDataAccessService.ChangeSystemConfiguration(systemConfiguration);
                }
                else
                {
                    _deleteSystemConfigurationDataAccessService.DeleteSystemConfiguration(systemConfiguration);
                }
            }
            else if (!string.IsNullOrWhiteSpace(systemConfiguration.Value))
            {
                // Insert a new configuration, since no defaults will be inserted by database migrations.
                systemConfiguration.Id = Guid.NewGuid();
                // When no row exists and Value is null, nothing is written; the transaction is
                // still committed and success is returned.
                _addSystemConfigurationDataAccessService.AddSystemConfiguration(systemConfiguration);
            }

            dataStoreService.Commit();
            // Success always carries a null failure reason.
            return (Success: true, FailureReason: null);
        }
        catch (DataStoreException)
        {
            // Data store failures are not logged or rethrown; the caller receives false plus a
            // message id that the message information service maps to text.
            dataStoreService.Rollback();
            return (Success: false, FailureReason: SystemConfigurationManagementMessageIds.GeneralDatabaseFailure);
        }
        catch (Exception exception)
        {
            // Every other exception, including the duplicate-row case above, is logged and
            // rethrown after rollback.
            dataStoreService.Rollback();
            _logger.Error(exception, "Failure while adding, updating or deleting system configuration.");
            throw;
        }
    }

    /// <summary>
    /// Mirrors the synchronous method step by step, awaiting the load, change, delete and add calls
    /// with the cancellation token. Its return values and exception handling are the same: a
    /// DataStoreException yields (false, GeneralDatabaseFailure), and anything else is rolled back,
    /// logged and rethrown.
    /// </summary>
    public async Task<(bool, Guid?)> AddOrUpdateSystemConfigurationAsync(Guid componentId, string key, T value, CancellationToken cancellationToken)
    {
        if (key is null)
        {
            throw new ArgumentNullException(nameof(key));
        }

        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);
        try
        {
            var serializedData = _entitySerializationProviderService.Serialize<T>(value);
            byte[]? byteData = null;
            string? base64EncodedData = null;
            if (!string.IsNullOrWhiteSpace(serializedData))
            {
                byteData = Encoding.UTF8.GetBytes(serializedData);
            }

            if (byteData is not null && byteData.Any())
            {
                base64EncodedData = Convert.ToBase64String(byteData, Base64FormattingOptions.None);
            }

            var systemConfiguration = new SystemConfiguration
            {
                ComponentId = componentId,
                Key = key,
                Value = base64EncodedData,
            };
            databaseStoreService.StartTransaction();
            // The awaited result is copied to a list so that Count, Any and First below work on
            // one snapshot.
            var systemConfigurations = (await _loadSystemConfigurationDataAccessService.LoadSystemConfigurationsAsync(componentId, key, cancellationToken)).ToList();

            // A maximum of one configuration setting (i.e. a configuration setting value) is assumed.
            if (systemConfigurations.Count() > 1)
            {
                throw new ApplicationException($"Multiple system configurations with ComponentId \"{componentId}\" and Key \"{key}\" found async.");
            }
            else if (systemConfigurations.Any())
            {
                // As in the synchronous path, the existing Id is reused so the change or delete
                // hits the found row.
                systemConfiguration.Id = systemConfigurations.First().Id;
                if (systemConfiguration.Value is not null)
                {
                    await _changeSystemConfigurationDataAccessService.ChangeSystemConfigurationAsync(systemConfiguration, cancellationToken);
                }
                else
                {
                    await _deleteSystemConfigurationDataAccessService.DeleteSystemConfigurationAsync(systemConfiguration, cancellationToken);
                }
            }
            else if (!string.IsNullOrWhiteSpace(systemConfiguration.Value))
            {
                // Insert a new configuration, since no defaults will be inserted by database migrations.
                systemConfiguration.Id = Guid.NewGuid();
                await _addSystemConfigurationDataAccessService.AddSystemConfigurationAsync(systemConfiguration, cancellationToken);
            }

            databaseStoreService.Commit();
            return (Success: true, FailureReason: null);
        }
        catch (DataStoreException)
        {
            databaseStoreService.Rollback();
            return (Success: false, FailureReason: SystemConfigurationManagementMessageIds.GeneralDatabaseFailure);
        }
        catch (Exception exception)
        {
            databaseStoreService.Rollback();
            _logger.Error(exception, "Failure while adding or updating system configuration async.");
            throw;
        }
    }
    #endregion AddOrUpdateSystemConfiguration
}
