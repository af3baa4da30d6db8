/*
 * Loads the tracking patient field configuration set from system configuration, then overwrites
 * each field's display name with a translation looked up by field number. The stored set is read
 * under the patient test management component and the key defined here. The translation service is
 * called once per field. The set returned is the same object the loader produced, modified in
 * place.
 */
using System;
using System.Linq;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.FieldConfigurations.Tracking;
using QuareVel.PatientManagement.Contracts.Services.ResourceTranslations;
using QuareVel.PatientManagement.Model.FieldConfigurations;
using QuareVel.SystemConfigurationManagement.Contracts.Services;
using static QuareVel.Signatures;

//====================================================================================================================
// Add namespaces for component specific exceptions before this line
//====================================================================================================================

namespace QuareVel.PatientManagement.Services.PatientManagementConfigurations;

/// <summary>
///   Service for loading the tracking patient field configuration set.
/// </summary>
internal class LoadTrackingPatientFieldConfigurationSetService : ILoadConfigurationService<TrackingPatientFieldConfigurationSet>
{
  /// <summary>
  /// The setting key is this field's own name through nameof,
  /// "ConfigurationSettingTrackingPatientFieldConfigurationSet".
  /// </summary>
  internal static readonly string ConfigurationSettingTrackingPatientFieldConfigurationSet = nameof(ConfigurationSettingTrackingPatientFieldConfigurationSet);
  private readonly ILoadSystemConfigurationService<TrackingPatientFieldConfigurationSet> _systemConfigurationLoadService;
  /// <summary>
  /// Maps a field number to the display name that replaces the stored one in Load.
  /// </summary>
  private readonly ITranslatePatientFieldNumberToNameService _fieldNumberToDisplayNameTranslationService;

  /// <summary>
  ///   Creates a new instance of <see cref="LoadTrackingPatientFieldConfigurationSetService"/>.
  /// </summary>
  public LoadTrackingPatientFieldConfigurationSetService(
    ILoadSystemConfigurationService<TrackingPatientFieldConfigurationSet> systemConfigurationLoadService,
    ITranslatePatientFieldNumberToNameService fieldNumberToDisplayNameTranslationService)
  {
    _systemConfigurationLoadService = systemConfigurationLoadService ?? 
                                      throw new ArgumentNullException(nameof(systemConfigurationLoadService));
    // Both dependencies are required; either one being null fails construction.
    _fieldNumberToDisplayNameTranslationService = fieldNumberToDisplayNameTranslationService ?? 
                                                  throw new ArgumentNullException(nameof(fieldNumberToDisplayNameTranslationService));
  }

  /// <inheritdoc/>
  public TrackingPatientFieldConfigurationSet Load()
  {
    // ----------------------------------------------------------------------------------------------------------------
    // The field configuration alone is wrong, because it does not contain the right display names. A general solution
    // for "user adapted translations" is implement with this query.
    // ----------------------------------------------------------------------------------------------------------------
    var trackingPatientFieldConfigurationSet = _systemConfigurationLoadService.Load(ComponentPatientTestManagement, ConfigurationSettingTrackingPatientFieldConfigurationSet);
    // The null-conditional together with == true treats a null list and an empty list alike: no
    // translation calls are made, and the set is returned as loaded.
    if (trackingPatientFieldConfigurationSet.FieldConfigurations?.Any() == true)
    {
      foreach (var fieldConfiguration in trackingPatientFieldConfigurationSet.FieldConfigurations)
      {
        // Each stored DisplayName is discarded and replaced by the translation for its
        // FieldNumber, with null passed as the second argument; two fields with the same number
        // get the same name.
        fieldConfiguration.DisplayName = _fieldNumberToDisplayNameTranslationService.Get(fieldConfiguration.FieldNumber, null);
      }
    }
    return trackingPatientFieldConfigurationSet;
  }
}
