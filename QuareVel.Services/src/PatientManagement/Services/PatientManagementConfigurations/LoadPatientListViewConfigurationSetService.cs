/*
 * Fetches the patient list view configuration set from system configuration, using the patient
 * test management component and the setting name below as the lookup pair. Nothing is cached or
 * post-processed; every Load is a fresh, delegated read.
 */
using System;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.PatientManagement.Model.FieldConfigurations;
using QuareVel.SystemConfigurationManagement.Contracts.Services;
using static QuareVel.Signatures;

//====================================================================================================================
// Add namespaces for component specific exceptions before this line
//====================================================================================================================

namespace QuareVel.PatientManagement.Services.PatientManagementConfigurations;

/// <summary>
///   Service for loading the patient list view configuration.
/// </summary>
internal class LoadPatientListViewConfigurationSetService : ILoadConfigurationService<PatientListViewConfigurationSet>
{
  /// <summary>
  /// Via nameof, the stored key is exactly "ConfigurationSettingPatientListViewConfigurationSet",
  /// so the field name and the persisted setting name must stay in step.
  /// </summary>
  internal static readonly string ConfigurationSettingPatientListViewConfigurationSet = nameof(ConfigurationSettingPatientListViewConfigurationSet);
  private readonly ILoadSystemConfigurationService<PatientListViewConfigurationSet> _systemConfigurationLoadService;

  /// <summary>
  ///   Creates a new instance of <see cref="LoadPatientListViewConfigurationSetService"/>.
  /// </summary>
  public LoadPatientListViewConfigurationSetService(ILoadSystemConfigurationService<PatientListViewConfigurationSet> systemConfigurationLoadService)
  {
    // Rejects a null loader up front with ArgumentNullException.
    _systemConfigurationLoadService = systemConfigurationLoadService ?? 
                                      throw new ArgumentNullException(nameof(systemConfigurationLoadService));
  }

  /// <inheritdoc/>
  public PatientListViewConfigurationSet Load()
  {
    // The component and key are the same on every call, so repeated calls read the same setting.
    return _systemConfigurationLoadService.Load(ComponentPatientTestManagement, ConfigurationSettingPatientListViewConfigurationSet);
  }
}
