/*
 * Reads the patient management QR and bar code configuration from system configuration, keyed by
 * the patient test management component and a static setting name. Load is a one-line delegation
 * to the injected loader, with no caching.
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
///   Service for loading the patient management QR/bar code configuration.
/// </summary>
internal class LoadPatientManagementQrBarCodeConfigurationService: ILoadConfigurationService<PatientManagementQrBarCodeConfiguration>
{
  /// <summary>
  /// Unlike the sibling loaders, this key has no "ConfigurationSetting" prefix: nameof gives
  /// "PatientManagementQrBarCodeConfiguration", the same text as the model type name, and that is
  /// the key looked up.
  /// </summary>
  internal static readonly string PatientManagementQrBarCodeConfiguration = nameof(PatientManagementQrBarCodeConfiguration);
  private readonly ILoadSystemConfigurationService<PatientManagementQrBarCodeConfiguration> _systemConfigurationLoadService;

  /// <summary>
  ///   Creates a new instance of <see cref="LoadPatientManagementQrBarCodeConfigurationService"/>.
  /// </summary>
  public LoadPatientManagementQrBarCodeConfigurationService(ILoadSystemConfigurationService<PatientManagementQrBarCodeConfiguration> systemConfigurationLoadService)
  {
    // A missing loader fails construction with ArgumentNullException.
    _systemConfigurationLoadService = systemConfigurationLoadService ?? 
                                      throw new ArgumentNullException(nameof(systemConfigurationLoadService));
  }

  /// <inheritdoc/>
  public PatientManagementQrBarCodeConfiguration Load()
  {
    return _systemConfigurationLoadService.Load(ComponentPatientTestManagement, PatientManagementQrBarCodeConfiguration);
  }
}
