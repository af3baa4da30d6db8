using Newtonsoft.Json;
using QuareVel.Serialization.Contracts.Services;
using QuareVel.Serialization.Json.Contracts.Services;
using QuareVel.Serialization.Json.Model;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.Serialization.Json.Services;

/// <summary>
/// Dienst ermöglicht das serialisieren von Ereignissen.
/// </summary>
internal class JsonEntitySerializationProviderService:IProvideJsonSerializationService<string>,IEntitySerializationProviderService<string>
{
    /// <summary>
    /// Dienst welcher die Ereignisse liefert welche unterstützt werden.
    /// </summary>
    /// <param name="logFactoryService">Dienst für Loggererzeugung.</param>
    /// <param name="jsonConfigurationService">Dienst welcher Konfigurationen liefert.</param>
    /// <exception cref="ArgumentNullException">Wird geworfen, wenn ein Parameter undefiniert ist.</exception>
    public JsonEntitySerializationProviderService(ILogFactoryService logFactoryService,ISerializationConfigurationProviderService jsonConfigurationService)
    {
        if (logFactoryService == null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        if (jsonConfigurationService == null)
        {
            throw new ArgumentNullException(nameof(jsonConfigurationService));
        }

        _logger = logFactoryService.Create(SerializationJsonConstants.JsonLoggerName);
        Configuration = jsonConfigurationService.Settings ?? throw new InvalidOperationException($"Setting of {typeof(ISerializationConfigurationProviderService)} is undefined.");
    }

    /// <summary>
    /// Dienst welcher Logger liefert.
    /// </summary>
    private readonly ILogger _logger;
    /// <inheritdoc />
    public object Configuration { get; set; }
    /// <inheritdoc />
    public string? Serialize<T>(T entity) where T : class
    {
        // A null entity yields null rather than the JSON text "null", so callers cannot tell it
        // from a failure-free empty result.
        if (entity == null)
            return null;

        string result;
        try
        {
            // Configuration is a settable object, so this cast fails with InvalidCastException
            // when it holds another type. The failure is caught, logged and rethrown below.
            var jsonSerializerSettings = (JsonSerializerSettings)Configuration;
            result = JsonConvert.SerializeObject(entity, jsonSerializerSettings);
        }
        catch (Exception ex)
        {
            // Every failure, including the cast, is logged under the JSON logger name before the
            // same exception is rethrown unchanged.
            _logger.Error(ex, $"Failure while serializing entity of type {typeof(T)}");
            throw;
        }
        return result;
    }
}
