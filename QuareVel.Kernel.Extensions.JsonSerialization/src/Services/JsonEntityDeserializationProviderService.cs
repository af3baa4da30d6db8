using System;
using Newtonsoft.Json;
using QuareVel.Infrastructure.Logging.Contracts.Services;
using QuareVel.Infrastructure.Logging.Model;
using QuareVel.Infrastructure.Logging.Services;
using QuareVel.Infrastructure.Serialization.Contracts.Services;

namespace QuareVel.Kernel.Extensions.JsonSerialization.Services
{
	/// <summary>
	/// Turns JSON text into entities using the settings taken from the configuration provider when
	/// this service is built.
	/// </summary>
	public class JsonEntityDeserializationProviderService : IEntityDeserializationProviderService<string>
	{
		private static readonly ILogger Logger = LogFactory.Instance.Create(Log.Core);

		/// <summary>
		/// Gets or sets the serialization settings.
		/// </summary>
		public object Configuration { get; set; }

		public JsonEntityDeserializationProviderService(ISerializationConfigurationProviderService jsonConfigurationService)
		{
			if (jsonConfigurationService == null)
				throw new ArgumentNullException(nameof(jsonConfigurationService));

			// The settings are read once here; replacing the provider's Settings later does not
			// reach this instance unless Configuration is set again.
			this.Configuration = jsonConfigurationService.Settings;
		}

		/// <summary>
		/// Deserialize an entity.
		/// </summary>
		/// <typeparam name="T">Type of the entity to deserialize.</typeparam>
		/// <param name="stringRepresentation">The string representation to deserialize.</param>
		/// <returns>The deserialized entity, or the default value if the string representation is empty.</returns>
		public T Deserialize<T>(string stringRepresentation)
			where T : class
		{
			var entity = default(T);
			// Null or empty input returns null without parsing and without logging;
			// whitespace-only input still goes to the parser.
			if (string.IsNullOrEmpty(stringRepresentation))
				return default(T);

			try
			{
				// Configuration must hold JsonSerializerSettings, otherwise this cast throws and
				// the failure is logged and rethrown below.
				var settings = (JsonSerializerSettings) this.Configuration;
				entity = JsonConvert.DeserializeObject<T>(stringRepresentation, settings);
			}
			catch (Exception ex)
			{
				Logger.Error(ex, $"Failure while deserizaling object of type {typeof(T)}");
				// The exception is logged and then rethrown unchanged, so callers still see the
				// original failure.
				throw;
			}

			return entity;
		}
	}
}
