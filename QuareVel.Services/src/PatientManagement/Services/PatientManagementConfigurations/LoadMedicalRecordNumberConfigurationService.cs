/*
 * Reads the medical record number configuration as one system configuration setting, identified by
 * the patient test management component and a key held in a static field. Load forwards that pair
 * to the injected loader, so the result and any failure come straight from it.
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
///   Service for loading the medical record number configuration.
/// </summary>
public class LoadMedicalRecordNumberConfigurationService : ILoadConfigurationService<MedicalRecordNumberConfiguration>
{
  /// <summary>
  /// Through nameof, the key equals this field's name, "ConfigurationSettingMedicalRecordNumber";
  /// renaming the field silently points Load at a different setting.
  /// </summary>
  internal static readonly string ConfigurationSettingMedicalRecordNumber = nameof(ConfigurationSettingMedicalRecordNumber);
  private readonly ILoadSystemConfigurationService<MedicalRecordNumberConfiguration> _systemConfigurationLoadService;

  /// <summary>
  ///   Creates a new instance of <see cref="LoadMedicalRecordNumberConfigurationService"/>.
  /// </summary>
  public LoadMedicalRecordNumberConfigurationService(ILoadSystemConfigurationService<MedicalRecordNumberConfiguration> systemConfigurationLoadService)
  {
    // Constructor guard: without a loader the service cannot be built.
    _systemConfigurationLoadService = systemConfigurationLoadService ?? 
                                      throw new ArgumentNullException(nameof(systemConfigurationLoadService));
  }

  /// <inheritdoc/>
  public MedicalRecordNumberConfiguration Load()
  {
    return _systemConfigurationLoadService.Load(ComponentPatientTestManagement, ConfigurationSettingMedicalRecordNumber);
  }
}
