/*
 * Saves a whole patient management configuration DTO by splitting it into five parts and passing
 * each part to its own save service, all inside one transaction on the configurations store. The
 * parts are saved in a fixed order and the transaction is then committed. Any exception triggers a
 * rollback and is rethrown without being logged.
 */
using System;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Dto.PatientManagement;
using QuareVel.PatientManagement.Model;
using QuareVel.PatientManagement.Model.FieldConfigurations;

namespace QuareVel.PatientManagement.Services.PatientManagementConfigurations;

/// <summary>
/// Every dependency is checked for null in the field initializers, so construction fails with
/// ArgumentNullException as soon as one is missing.
/// </summary>
internal class SaveDtoPatientManagementConfigurationService(
    IProvideDataStoreFactoryService dataStoreFactoryService,
    ISaveConfigurationService<PatientManagementConfiguration> savePatientManagementConfigurationService,
    ISaveConfigurationService<MedicalRecordNumberConfiguration> saveMedicalRecordNumberConfigurationService,
    ISaveConfigurationService<TrackingPatientFieldConfigurationSet> saveTrackingPatientFieldConfigurationService,
    ISaveConfigurationService<PatientListViewConfigurationSet> savePatientListViewConfigurationService,
    ISaveConfigurationService<PatientManagementQrBarCodeConfiguration> savePatientManagementQrBarCodeConfiguration
    ) : ISaveConfigurationService<DtoPatientManagementConfiguration>
{
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
    private readonly ISaveConfigurationService<PatientManagementConfiguration> _savePatientManagementConfigurationService = savePatientManagementConfigurationService ?? throw new ArgumentNullException(nameof(savePatientManagementConfigurationService));
    private readonly ISaveConfigurationService<MedicalRecordNumberConfiguration> _saveMedicalRecordNumberConfigurationService = saveMedicalRecordNumberConfigurationService ?? throw new ArgumentNullException(nameof(saveMedicalRecordNumberConfigurationService));
    private readonly ISaveConfigurationService<TrackingPatientFieldConfigurationSet> _saveTrackingPatientFieldConfigurationService = saveTrackingPatientFieldConfigurationService ?? throw new ArgumentNullException(nameof(saveTrackingPatientFieldConfigurationService));
    private readonly ISaveConfigurationService<PatientListViewConfigurationSet> _savePatientListViewConfigurationService = savePatientListViewConfigurationService ?? throw new ArgumentNullException(nameof(savePatientListViewConfigurationService));
    private readonly ISaveConfigurationService<PatientManagementQrBarCodeConfiguration> _savePatientManagementQrBarCodeConfiguration = savePatientManagementQrBarCodeConfiguration ?? throw new ArgumentNullException(nameof(savePatientManagementQrBarCodeConfiguration));


    /// <summary>
    /// Example: if all five parts save without error, there are five Save calls and then a Commit;
    /// if the third call throws, Rollback is called, the fourth and fifth parts are never saved and
    /// the exception reaches the caller.
    /// </summary>
    public void Save(DtoPatientManagementConfiguration configuration)
    {
        // Only the DTO itself is checked; its parts go to the part services exactly as they are.
        if (configuration == null) throw new ArgumentNullException(nameof(configuration));

        // Uses the configurations store key, not the patient-and-tests key used by the contact
        // services.
        var databaseProvideService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

        try
        {
            databaseProvideService.StartTransaction();

            // Medical record number settings are saved first and QR/barcode settings last; a
            // failure stops the saves that remain.
            _saveMedicalRecordNumberConfigurationService.Save(configuration.MedicalRecordNumberConfiguration);
            _savePatientManagementConfigurationService.Save(configuration.PatientManagementConfiguration);
            _saveTrackingPatientFieldConfigurationService.Save(configuration.TrackingPatientFields);
            _savePatientListViewConfigurationService.Save(configuration.PatientListViewConfigurationSet);
            _savePatientManagementQrBarCodeConfiguration.Save(configuration.QrBarCodeConfiguration);

            databaseProvideService.Commit();
        }
        catch (Exception)
        {
            databaseProvideService.Rollback();
            // A bare throw keeps the original exception and its stack trace.
            throw;
        }
    }
}
