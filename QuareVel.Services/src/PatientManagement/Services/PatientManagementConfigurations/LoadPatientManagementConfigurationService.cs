/*
 * Loads the general patient management configuration from system configuration under the patient
 * test management component. Its only state is the injected loader. Load passes the component and
 * the key defined here straight to that loader and returns its result unchanged.
 */
using System;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.PatientManagement.Model;
using QuareVel.SystemConfigurationManagement.Contracts.Services;
using static QuareVel.Signatures;

//====================================================================================================================
// Add namespaces for component specific exceptions before this line
//====================================================================================================================

namespace QuareVel.PatientManagement.Services.PatientManagementConfigurations;

/// <summary>
///   Service for loading the patient management configuration.
/// </summary>
internal class LoadPatientManagementConfigurationService: ILoadConfigurationService<PatientManagementConfiguration>
{
  /// <summary>
  /// nameof makes the key the string "ConfigurationSettingPatientManagementConfiguration"; changing
  /// the field name changes the setting that is looked up.
  /// </summary>
  internal static readonly string ConfigurationSettingPatientManagementConfiguration = nameof(ConfigurationSettingPatientManagementConfiguration);
  private readonly ILoadSystemConfigurationService<PatientManagementConfiguration> _systemConfigurationLoadService;

  /// <summary>
  ///   Creates a new instance of <see cref="LoadPatientManagementConfigurationService"/>.
  /// </summary>
  public LoadPatientManagementConfigurationService(ILoadSystemConfigurationService<PatientManagementConfiguration> systemConfigurationLoadService)
  {
    // Null-checked once here so that Load can call the loader directly.
    _systemConfigurationLoadService = systemConfigurationLoadService ?? 
                                      throw new ArgumentNullException(nameof(systemConfigurationLoadService));
  }

  /// <inheritdoc/>
  public PatientManagementConfiguration Load()
  {
    // The result and any exceptions come directly from the system configuration loader.
    return _systemConfigurationLoadService.Load(ComponentPatientTestManagement, ConfigurationSettingPatientManagementConfiguration);
  }
}
