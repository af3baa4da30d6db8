/*
 * Loads the local patient field configuration set by asking the generic system configuration
 * loader for one setting under the patient test management component. The class holds no state
 * beyond that loader, so each Load call reads the setting anew and returns whatever the loader
 * gives back, including any exception it throws.
 */
using System;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.FieldConfigurations.Local;
using QuareVel.PatientManagement.Model.FieldConfigurations;
using QuareVel.SystemConfigurationManagement.Contracts.Services;
using static QuareVel.Signatures;

//====================================================================================================================
// Add namespaces for component specific exceptions before this line
//====================================================================================================================

namespace QuareVel.PatientManagement.Services.PatientManagementConfigurations;

/// <summary>
///   Service for loading the local patient field configuration set.
/// </summary>
public class LoadLocalPatientFieldConfigurationSetService : ILoadConfigurationService<LocalPatientFieldConfigurationSet>
{
  /// <summary>
  /// nameof yields the field's own name, so the setting key is the text
  /// "ConfigurationSettingLocalPatientFieldConfigurationSet"; renaming this field changes which key
  /// is read.
  /// </summary>
  internal static readonly string ConfigurationSettingLocalPatientFieldConfigurationSet = nameof(ConfigurationSettingLocalPatientFieldConfigurationSet);
  private readonly ILoadSystemConfigurationService<LocalPatientFieldConfigurationSet> _systemConfigurationLoadService;

  /// <summary>
  ///   Creates a new instance of <see cref="LoadLocalPatientFieldConfigurationSetService"/>.
  /// </summary>
  public LoadLocalPatientFieldConfigurationSetService(ILoadSystemConfigurationService<LocalPatientFieldConfigurationSet> systemConfigurationLoadService)
  {
    // A null loader is rejected here so that Load can use it without checks.
    _systemConfigurationLoadService = systemConfigurationLoadService ?? 
                                          throw new ArgumentNullException(nameof(systemConfigurationLoadService));
  }

  /// <inheritdoc/>
  public LocalPatientFieldConfigurationSet Load()
  {
    return _systemConfigurationLoadService.Load(ComponentPatientTestManagement, ConfigurationSettingLocalPatientFieldConfigurationSet);
  }
}
