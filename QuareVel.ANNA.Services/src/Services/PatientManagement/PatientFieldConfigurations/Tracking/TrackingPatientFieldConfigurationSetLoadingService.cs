/*
 * Builds tracking patient field configuration sets. The default set is picked from the provider
 * services by the tracking system id in the loaded tracking system configuration. When that id is
 * absent, has no matching provider, or matches a set without fields, the factory-default signature
 * is used instead. The customized set overlays saved fields onto that default by field number.
 * Both getters reload on every call, and every failure is logged and then rethrown.
 */
namespace QuareVel.ANNA.Services.Services.PatientManagement.PatientFieldConfigurations.Tracking;

using System;
using System.Linq;
using global::QuareVel.PatientManagement.Contracts.Services.FieldConfigurations.Tracking;
using global::QuareVel.PatientManagement.Model.FieldConfigurations;

internal class TrackingPatientFieldConfigurationSetLoadingService : ILoadTrackingPatientFieldConfigurationSetService
{
	private readonly Logger.Contracts.Services.ILogger _logger;
	private readonly Configuration.Contracts.Services.ILoadConfigurationService<TrackingManagement.Model.TrackingSystemConfiguration> _trackingSystemConfigurationLoadingService;
	private readonly Configuration.Contracts.Services.ILoadConfigurationService<TrackingPatientFieldConfigurationSet> _trackingSystemFieldConfigurationSetProviderService;
	/// <summary>
	/// Null entries are skipped by the predicates. A matched provider's Get runs twice: once inside
	/// the signature test and once to return its set.
	/// </summary>
	private readonly IProvideTrackingPatientFieldConfigurationSetService[] _defaultTrackingPatientFieldConfigurationServices;

	public TrackingPatientFieldConfigurationSetLoadingService(Logger.Contracts.Services.ILogFactoryService logFactoryService, Configuration.Contracts.Services.ILoadConfigurationService<TrackingManagement.Model.TrackingSystemConfiguration> trackingSystemConfigurationLoadingService, Configuration.Contracts.Services.ILoadConfigurationService<TrackingPatientFieldConfigurationSet> trackingSystemFieldConfigurationSetProviderService, IProvideTrackingPatientFieldConfigurationSetService[] defaultTrackingPatientFieldConfigurationServices)
	{
		// The log factory is used only to create the logger, so it is checked here but not kept.
		if (logFactoryService == null) throw new ArgumentNullException(nameof(logFactoryService));

		_trackingSystemConfigurationLoadingService = trackingSystemConfigurationLoadingService ?? throw new ArgumentNullException(nameof(trackingSystemConfigurationLoadingService));
		_trackingSystemFieldConfigurationSetProviderService = trackingSystemFieldConfigurationSetProviderService ?? throw new ArgumentNullException(nameof(trackingSystemFieldConfigurationSetProviderService));
		_defaultTrackingPatientFieldConfigurationServices = defaultTrackingPatientFieldConfigurationServices ?? throw new ArgumentNullException(nameof(defaultTrackingPatientFieldConfigurationServices));

		this._logger = logFactoryService.Create(Model.Constants.LoggerName);
	}

	/// <summary>
	/// Returns the saved user fields merged over the tracking-system defaults; GetDefault returns
	/// only the tracking-system defaults.
	/// </summary>
	public TrackingPatientFieldConfigurationSet GetCustomizedOrDefault() => this.Load();

	public TrackingPatientFieldConfigurationSet GetDefault() => this.LoadTrackingSystemDefault();

	private TrackingPatientFieldConfigurationSet LoadTrackingSystemDefault()
	{
		try
		{
			var trackingSystemId = this._trackingSystemConfigurationLoadingService.Load().TrackingSystemConfigurationId;

			TrackingPatientFieldConfigurationSet fromTrackingSystem = null;

			// Returns the first provider whose set's signature equals the configured id. For
			// example, with id 7 and providers signed 3 and 7, the second provider is chosen.
			if (trackingSystemId.HasValue) fromTrackingSystem = this._defaultTrackingPatientFieldConfigurationServices.FirstOrDefault(x => x?.Get().FieldConfigurationSetSignature == trackingSystemId.Value)?.Get();

			// This fallback also applies when the matched set's field list is null or empty. The
			// result is still null if no provider carries the factory-default signature.
			if (fromTrackingSystem?.FieldConfigurations?.Any() != true) fromTrackingSystem = this._defaultTrackingPatientFieldConfigurationServices.FirstOrDefault(x => x?.Get().FieldConfigurationSetSignature == Signatures.FactoryDefaultSettings)?.Get();

			return fromTrackingSystem;
		}
		catch (Exception e)
		{
			this._logger.Error(e, "Failure while loading tracking patient field configuration.");
			// A bare throw keeps the original exception and stack trace for the caller.
			throw;
		}
	}

	/// <summary>
	/// Has no effect, because nothing is cached between loads.
	/// </summary>
	public void Reset()
	{
	}

	private TrackingPatientFieldConfigurationSet Load()
	{
		try
		{
			// A null saved set would fail at the field check below and be logged and rethrown.
			var configurationSet = this._trackingSystemFieldConfigurationSetProviderService.Load();

			// Load the actual configuration selected by user
			var plugInSystemConfiguration = this._trackingSystemConfigurationLoadingService.Load();
			var trackingSystemId = plugInSystemConfiguration.TrackingSystemConfigurationId;

			TrackingPatientFieldConfigurationSet fromTrackingSystem = null;

			// Uses the same id-then-factory-default selection as LoadTrackingSystemDefault.
			if (trackingSystemId.HasValue) fromTrackingSystem = this._defaultTrackingPatientFieldConfigurationServices.FirstOrDefault(x => x?.Get().FieldConfigurationSetSignature == trackingSystemId.Value)?.Get();

			if (fromTrackingSystem?.FieldConfigurations?.Any() != true) fromTrackingSystem = this._defaultTrackingPatientFieldConfigurationServices.FirstOrDefault(x => x?.Get().FieldConfigurationSetSignature == Signatures.FactoryDefaultSettings)?.Get();

			// Loaded configuration does not return fields, so nothing to merge
			if (configurationSet.FieldConfigurations?.Any() != true) return fromTrackingSystem;

			// Merge Default with LOADED
			if (fromTrackingSystem?.FieldConfigurations?.Any() == true)
			{
				// The merged set keeps the default's signature, field order and field count.
				var fields = new System.Collections.Generic.List<Infrastructure.FieldConfigurations.FieldConfiguration<PatientFieldNumber, PatientFieldNumberGroup>>();
				
				var merged = new TrackingPatientFieldConfigurationSet()
				{
					FieldConfigurationSetSignature = fromTrackingSystem.FieldConfigurationSetSignature,

					FieldConfigurations = fields
				};

				foreach (var field in fromTrackingSystem.FieldConfigurations)
				{
					// A saved field replaces the default field with the same number, and the first
					// saved match wins. For example, default fields 1, 2 and 3 with saved fields 2
					// and 5 give default 1, saved 2 and default 3. Saved field 5 is dropped.
					var existingField = configurationSet.FieldConfigurations.FirstOrDefault(f => f.FieldNumber == field.FieldNumber);

					// Check if that field was found from original list
					if (existingField != null) fields.Add(existingField);
					else fields.Add(field);
				}

				// replace by merged configuration
				configurationSet = merged;
			}

			// If the default has no fields, the saved set is returned unchanged, keeping its own
			// signature.
			return configurationSet;
		}
		catch (Exception e)
		{
			this._logger.Error(e, "Failure while loading tracking patient field configuration.");

			throw;
		}
	}
}
