/*
 * Builds the JsonSerializerSettings that the JSON entity services copy and cast: indented output,
 * null values omitted, unknown JSON members ignored, ISO dates, and a resolver keeping only
 * properties with public getter and setter.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;
using QuareVel.Infrastructure.Logging.Contracts.Services;
using QuareVel.Infrastructure.Logging.Model;
using QuareVel.Infrastructure.Logging.Services;
using QuareVel.Infrastructure.Serialization.Contracts.Services;
using QuareVel.Kernel.Extensions.JsonSerialization;

namespace QuareVel.Kernel.Extensions.JsonSerialization.Services
{
	public class JsonFullPublicPropertySerializationConfigurationProviderService : ISerializationConfigurationProviderService
	{
		private static readonly ILogger Logger = LogFactory.Instance.Create(Log.Core);
		/// <summary>
		/// Typed as object, but the entity services cast it to JsonSerializerSettings, so assigning
		/// any other type makes their calls throw.
		/// </summary>
		public object Settings { get; set; }

		public JsonFullPublicPropertySerializationConfigurationProviderService()
		{
			this.Settings = new JsonSerializerSettings
			{
				Error = OnError,
				MissingMemberHandling = MissingMemberHandling.Ignore,
				Formatting = Formatting.Indented,
				NullValueHandling = NullValueHandling.Ignore,
				Converters = { new IsoDateTimeConverter() },
				ContractResolver = new FullPublicPropertyContractResolver()
			};
		}

		/// <summary>
		/// Only logs the failing path; ErrorContext.Handled stays false, so Json.NET still throws
		/// and the entity services log again before rethrowing.
		/// </summary>
		private void OnError(object sender, ErrorEventArgs e)
		{
			Logger.Error("Failure while deserializing entity of " + e.ErrorContext.Path);
		}
	}
}
