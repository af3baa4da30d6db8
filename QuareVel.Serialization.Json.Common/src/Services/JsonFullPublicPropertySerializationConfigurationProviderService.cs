/*
 * Builds one Json.NET settings object at construction and exposes it as an untyped Settings value.
 * The settings use the public-property contract resolver, indented output and ISO date conversion.
 * They ignore unknown JSON members, omit null values, and send serialization errors to a logger
 * created under this module's logger name.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Serialization.Contracts.Services;
using QuareVel.Serialization.Json.Common.Internal;
using QuareVel.Serialization.Json.Common.Model;
using Newtonsoft.Json.Serialization;
using System;

namespace QuareVel.Serialization.Json.Common.Services;

internal class JsonFullPublicPropertySerializationConfigurationProviderService : ISerializationConfigurationProviderService
{
    private readonly ILogger _logger;
    public object Settings { get; set; }

    public JsonFullPublicPropertySerializationConfigurationProviderService(ILogFactoryService logFactoryService)
    {
        if (logFactoryService is null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        _logger = logFactoryService.Create(SerializationJsonCommonConstants.JsonLoggerName);

        this.Settings = new JsonSerializerSettings
        {
            Error = OnError,
            MissingMemberHandling = MissingMemberHandling.Ignore,
            Formatting = Formatting.Indented,
            NullValueHandling = NullValueHandling.Ignore,// Null value does not get serialized. During serialization it is ignore, during deserialization, follows the default behavior of the object constructor
            Converters =
            {
                new IsoDateTimeConverter()
            },
            ContractResolver = new FullPublicPropertyContractResolver()
        };
    }

    private void OnError(object sender, Newtonsoft.Json.Serialization.ErrorEventArgs e)
    {
        // The error is only logged and ErrorContext.Handled is left unset, so Json.NET still
        // rethrows the exception after this callback.
        _logger.Error($"Failure while deserializing entity of {e?.ErrorContext.Path}");
    }
}
