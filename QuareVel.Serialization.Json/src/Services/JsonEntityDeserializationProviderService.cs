/*
 * Turns a JSON string into an object of the requested reference type using Newtonsoft.Json, with
 * settings taken from the configuration provider when the service is built. Deserialize casts the
 * stored Configuration to JsonSerializerSettings inside its try block. Anything later assigned to
 * that public property must therefore be of that type, or the cast throws, and the error is logged
 * and rethrown. Failures are logged under the shared JSON logger name and then passed on
 * unchanged.
 */
using Newtonsoft.Json;
using QuareVel.Serialization.Contracts.Services;
using QuareVel.Serialization.Json.Contracts.Services;
using QuareVel.Serialization.Json.Model;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.Serialization.Json.Services;

/// <summary>
/// Dienst ermöglicht das deserialisieren von Ereignissen.
/// </summary>
internal class JsonEntityDeserializationProviderService:IProvideJsonDeserializationService<string>,IEntityDeserializationProviderService<string>
{
    /// <summary>
    /// Dienst welcher die Ereignisse liefert welche unterstützt werden.
    /// </summary>
    /// <param name="logFactoryService">Dienst für Loggererzeugung.</param>
    /// <param name="jsonConfigurationService">Dienst welcher Konfigurationen liefert.</param>
    /// <exception cref="ArgumentNullException">Wird geworfen, wenn ein Parameter undefiniert ist.</exception>
    public JsonEntityDeserializationProviderService(ILogFactoryService logFactoryService, ISerializationConfigurationProviderService jsonConfigurationService)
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
        // Settings are read once here, and a null value fails construction with
        // InvalidOperationException rather than being stored.
        Configuration = jsonConfigurationService.Settings ?? throw new InvalidOperationException($"Setting of {typeof(ISerializationConfigurationProviderService)} is undefined.");
    }

    /// <summary>
    /// Dienst welcher Logger liefert.
    /// </summary>
    private readonly ILogger _logger;
    /// <inheritdoc />
    public object Configuration { get; set; }
    /// <inheritdoc />
    public T? Deserialize<T>(string stringRepresentation) where T : class
    {
        // Null or empty input returns null without calling Newtonsoft or logging, so callers
        // cannot tell an empty string from a missing value.
        if (string.IsNullOrEmpty(stringRepresentation))
            return null;

        T? result;
        try
        {
            var jsonSerializerSettings = (JsonSerializerSettings)Configuration;
            result = JsonConvert.DeserializeObject<T>(stringRepresentation, jsonSerializerSettings);
        }
        catch (Exception ex)
        {
            _logger.Error(ex, $"Failure while deserizaling object of type {typeof(T)}");
            throw;
        }
        return result;
    }
}
