/*
 * Assembles one DtoPatientManagementConfiguration by calling six injected section loaders inside a
 * single transaction on the configuration data store. The constructor only null-checks and stores
 * its dependencies; all the work happens in Load. Load starts the store, fills each DTO property
 * from its loader, commits and returns the DTO. If any step throws, the transaction is rolled back
 * and the original exception propagates, so a caller gets either a fully built DTO or an
 * exception.
 */
using System;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Dto.PatientManagement;
using QuareVel.PatientManagement.Contracts.Services.FieldConfigurations.Local;
using QuareVel.PatientManagement.Contracts.Services.FieldConfigurations.Tracking;
using QuareVel.PatientManagement.Model;
using QuareVel.PatientManagement.Model.FieldConfigurations;

//====================================================================================================================
// Add namespaces for component specific exceptions before this line
//====================================================================================================================

namespace QuareVel.PatientManagement.Services.PatientManagementConfigurations;

/// <summary>
///   Service for loading the patient management configuration.
/// </summary>
internal class LoadDtoPatientManagementConfigurationService : ILoadConfigurationService<DtoPatientManagementConfiguration>
{
  /// <summary>
  /// Supplies the data store whose transaction brackets every section load; the store itself is
  /// resolved on each Load call rather than held in a field.
  /// </summary>
  private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
  private readonly ILoadConfigurationService<MedicalRecordNumberConfiguration> _medicalRecordNumberConfigurationLoadService;
  private readonly ILoadConfigurationService<PatientManagementConfiguration> _patientManagementConfigurationLoadService;
  private readonly ILoadConfigurationService<PatientListViewConfigurationSet> _patientListViewConfigurationSetLoadingService;
  private readonly ILoadConfigurationService<PatientManagementQrBarCodeConfiguration> _qrBarCodeConfigurationLoadService;
  /// <summary>
  /// The local and tracking field sets come through their own service interfaces, so Load calls
  /// GetOrDefault and GetCustomizedOrDefault on them instead of Load.
  /// </summary>
  private readonly ILoadLocalPatientFieldConfigurationSetService _localPatientFieldConfigurationSetLoadingService;
  private readonly ILoadTrackingPatientFieldConfigurationSetService _trackingPatientFieldConfigurationSetLoadingService;

  /// <summary>
  ///   Creates a new instance of <see cref="LoadDtoPatientManagementConfigurationService"/>.
  /// </summary>
  public LoadDtoPatientManagementConfigurationService(
    IProvideDataStoreFactoryService dataStoreFactoryService,
    ILoadConfigurationService<MedicalRecordNumberConfiguration> medicalRecordNumberConfigurationLoadService,
    ILoadConfigurationService<PatientManagementConfiguration> patientManagementConfigurationLoadService,
    ILoadConfigurationService<PatientListViewConfigurationSet> patientListViewConfigurationSetLoadingService,
    ILoadConfigurationService<PatientManagementQrBarCodeConfiguration> qrBarCodeConfigurationLoadService,
    ILoadLocalPatientFieldConfigurationSetService loadLocationPatientFieldConfigurationSetLoadService,
    ILoadTrackingPatientFieldConfigurationSetService loadTrackingPatientFieldConfigurationService)
  {
    // Every dependency is mandatory: a null argument fails construction with ArgumentNullException
    // naming that parameter, so Load needs no null checks.
    _dataStoreFactoryService = dataStoreFactoryService ?? 
                               throw new ArgumentNullException(nameof(dataStoreFactoryService));
    _medicalRecordNumberConfigurationLoadService = medicalRecordNumberConfigurationLoadService ?? 
                                                   throw new ArgumentNullException(nameof(medicalRecordNumberConfigurationLoadService));
    _patientManagementConfigurationLoadService = patientManagementConfigurationLoadService ?? 
                                                 throw new ArgumentNullException(nameof(patientManagementConfigurationLoadService));
    _patientListViewConfigurationSetLoadingService = patientListViewConfigurationSetLoadingService ?? 
                                                     throw new ArgumentNullException(nameof(patientListViewConfigurationSetLoadingService));
    _qrBarCodeConfigurationLoadService = qrBarCodeConfigurationLoadService ?? 
                                         throw new ArgumentNullException(nameof(qrBarCodeConfigurationLoadService));
    _localPatientFieldConfigurationSetLoadingService = loadLocationPatientFieldConfigurationSetLoadService ?? 
                                                       throw new ArgumentNullException(nameof(loadLocationPatientFieldConfigurationSetLoadService));
    _trackingPatientFieldConfigurationSetLoadingService = loadTrackingPatientFieldConfigurationService ?? 
                                                          throw new ArgumentNullException(nameof(loadTrackingPatientFieldConfigurationService));
  }

  /// <inheritdoc/>
  public DtoPatientManagementConfiguration Load()
  {
    //------------------------------------------------------------------------------------------------------------------
    // For implementing the load operations transactions must be used.
    //------------------------------------------------------------------------------------------------------------------
    var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);
    // The try also covers Start, so a failure while starting reaches the same Rollback.
    try
    {
      // Start must come before the loaders so that their reads fall inside the transaction that
      // Commit or Rollback later closes.
      databaseStoreService.Start();

      // The initializer assignments run top to bottom, so the loaders are called in the listed
      // order, and the DTO reaches no caller until Commit has succeeded.
      var dtoPatientManagementConfiguration = new DtoPatientManagementConfiguration
      {
        MedicalRecordNumberConfiguration = _medicalRecordNumberConfigurationLoadService.Load(),
        PatientManagementConfiguration = _patientManagementConfigurationLoadService.Load(),
        PatientListViewConfigurationSet = _patientListViewConfigurationSetLoadingService.Load(),
        LocalPatientFields= _localPatientFieldConfigurationSetLoadingService.GetOrDefault(),
        TrackingPatientFields= _trackingPatientFieldConfigurationSetLoadingService.GetCustomizedOrDefault(),
        QrBarCodeConfiguration = _qrBarCodeConfigurationLoadService.Load()
      };
      
      // Commit comes before return; if Commit itself throws, the catch still rolls back and the
      // DTO is never returned.
      databaseStoreService.Commit();
      
      return dtoPatientManagementConfiguration;
    }
    catch (Exception)
    {
      // Rollback runs for every exception type, including one thrown by Commit.
      databaseStoreService.Rollback();
      // A bare throw rethrows the original exception with its stack trace; nothing is logged or
      // wrapped here.
      throw;
    }
  }
}
