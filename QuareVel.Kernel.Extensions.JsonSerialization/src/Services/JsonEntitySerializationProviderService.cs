using System;
using Newtonsoft.Json;
using QuareVel.Infrastructure.Logging.Contracts.Services;
using QuareVel.Infrastructure.Logging.Model;
using QuareVel.Infrastructure.Logging.Services;
using QuareVel.Infrastructure.Serialization.Contracts.Services;

namespace QuareVel.Kernel.Extensions.JsonSerialization.Services
{
	/// <summary>
	/// Handles creations of strings from entities based on json.
	/// </summary>
	public class JsonEntitySerializationProviderService : IEntitySerializationProviderService<string>
	{
		private static readonly ILogger Logger = LogFactory.Instance.Create(Log.Core);

		/// <summary>
		/// Gets or sets the serialization settings.
		/// </summary>
		public object Configuration { get; set; }

		/// <summary>
		/// Null providers are rejected at once so that a missing dependency fails here rather than
		/// on first use.
		/// </summary>
		public JsonEntitySerializationProviderService(ISerializationConfigurationProviderService jsonConfigurationService)
		{
			if (jsonConfigurationService == null)
				throw new ArgumentNullException(nameof(jsonConfigurationService));

			this.Configuration = jsonConfigurationService.Settings;
		}

		/// <summary>
		/// Serializes the entity.
		/// </summary>
		/// <typeparam name="T">Type of the entity to serialize.</typeparam>
		/// <param name="entity">Entity to serialize.</param>
		/// <returns>String representation, or null if the entity is null.</returns>
		public string Serialize<T>(T entity)
			where T : class
		{
			// A null entity gives null instead of the JSON text "null", and nothing is logged.
			if (entity == null)
				return null;

			string result;

			try
			{
				// A Configuration value that is not JsonSerializerSettings throws here, so
				// assigning it any other object breaks every call.
				var settings = (JsonSerializerSettings)Configuration;
				result = JsonConvert.SerializeObject(entity, settings);
			}
			catch (Exception ex)
			{
				// The static type T is logged; it can differ from the runtime type of the entity
				// being written.
				Logger.Error(ex, $"Failure while serializing entity of type {typeof(T)}");
				throw;
			}

			return result;
		}
	}
}
