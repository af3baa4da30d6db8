/*
 * Decides whether a device's recorded host information matches the local installation, returning a
 * verification result plus a list of message codes, one for each mismatch found. On first use,
 * Initialize gathers and caches the local application information, tracking-system id,
 * configuration data store provider id and signature, and machine name. IsSameInstallationAsLocal
 * then compares these cached values against the device's ApplicationHostInformation. A device
 * without host information is blocked only under two tracking systems, and only when it already
 * holds data. Later mismatches overwrite the result, while all their codes accumulate in the list.
 */
namespace QuareVel.JALROVEX.Services.ApplicationManagement;

using System;
using System.Collections.Generic;
using DatabaseSynchronizationManagement.Contracts.Services;
using DataStore.Contracts.Services;
using QuareVel.ApplicationManagement.Model;
using QuareVel.JALROVEX.Model.DeviceManagement;
using QuareVel.JALROVEX.Services.Contracts.ApplicationManagement;
using QuareVel.JALROVEX.Services.Resources;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.TrackingManagement.Model;
using Services.Model;
using QuareVel.ApplicationManagement.Contracts.Services;

class ApplicationHostVerificationService : IVerifyApplicationHostInformationService
{
    private readonly ILogger _logger;
    private readonly IApplicationSystemInformationService _applicationSystemInformationService;
    private readonly IProvideDataStoreConnectionInformationService _dataStoreConnectionInformationService;
    private readonly IProvideDatabaseSynchronizationInformationService _loadConfigurationDataStoreInformationService;
    private readonly ILoadConfigurationService<TrackingSystemConfiguration> _loadTrackingSystemConfigurationService;
    /// <summary>
    /// Local values cached by Initialize and compared against the device; they are read once per
    /// instance and not refreshed afterwards.
    /// </summary>
    private ApplicationInformation? _applicationInformation;
    private Guid? _dataLinkingId;
    private Guid? _dataStoreProviderId;
    private Guid? _dataStoreSignature;
    private string? _machineName;
    /// <summary>
    /// Set last in Initialize, after all cached fields are filled, so the unlocked fast-path check
    /// skips initialization only once the values are ready.
    /// </summary>
    private bool _isInitialized;

    /// <summary>
    /// Creates a new instance of the <see cref="ApplicationHostVerificationService"/> class.
    /// </summary>
    public ApplicationHostVerificationService(
        ILogFactoryService logFactoryService,
        IApplicationSystemInformationService applicationSystemInformationService,
        IProvideDataStoreConnectionInformationService dataStoreConnectionInformationService,
        IProvideDatabaseSynchronizationInformationService loadConfigurationDataStoreInformationService,
        ILoadConfigurationService<TrackingSystemConfiguration>? loadTrackingSystemConfigurationService)
    {
        if (logFactoryService == null) throw new ArgumentNullException(nameof(logFactoryService));

        _applicationSystemInformationService = applicationSystemInformationService ??
                                               throw new ArgumentNullException(
                                                   nameof(applicationSystemInformationService));
        _dataStoreConnectionInformationService = dataStoreConnectionInformationService ??
                                                 throw new ArgumentNullException(
                                                     nameof(dataStoreConnectionInformationService));
        _loadConfigurationDataStoreInformationService = loadConfigurationDataStoreInformationService ??
                                                        throw new ArgumentNullException(
                                                            nameof(loadConfigurationDataStoreInformationService));
        _loadTrackingSystemConfigurationService = loadTrackingSystemConfigurationService ??
                                                  throw new ArgumentNullException(
                                                      nameof(loadTrackingSystemConfigurationService));

        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    /// <summary>
    /// Verifies the provided <paramref name="asagDevice"/> to be used with the local application.
    /// </summary>
    /// <param name="asagDevice"> The <see cref="AsagDevice"/> to check. </param>
    /// <returns> A <see cref="ApplicationHostVerificationResult"/> that indicates if the process was successfull and can be continued. </returns>
    public (ApplicationHostVerificationResult, IEnumerable<string>) IsSameInstallationAsLocal(AsagDevice asagDevice)
    {
        // Must run before any comparison, since every check below reads the cached local fields.
        Initialize();
        var codes = new List<string>();

        var result = ApplicationHostVerificationResult.Valid;

        // A device with no host information has not been configured by a host; it is treated as
        // valid unless one of the rules below rejects it.
        if (asagDevice.ApplicationHostInformation == null)
        {
            // A device whose DeviceType equals 30310 is accepted as valid with no further checks.
            if (asagDevice.DeviceType == 30310) return (result, codes);
            // Under either of these two tracking systems, an unconfigured device that already
            // holds at least one patient or test is rejected as UnregisteredDevice with a single
            // code; with no data it passes as Valid.
            if (_dataLinkingId == Signatures.TrackingSystemPrisariaUk || _dataLinkingId == Signatures.TrackingSystemHiTrack)
                if (asagDevice.NumberOfPatients > 0 || asagDevice.NumberOfTests > 0)
                {
                    _logger.Error(
                        $"Device {asagDevice.Serial} has been used without a synchronized configuration from PC software. Data must be deleted upfront!");
                    codes.Add(StringResources.ApplicationHostVerificationService_DeviceUsageWithoutConfiguredTrackingSystem);
                    return (ApplicationHostVerificationResult.UnregisteredDevice, codes);
                }

            return (result, codes);
        }

        // Each check below may add a code, and the result keeps the value from the last failing
        // check that sets one: a foreign application followed by a different data linking yields
        // DifferentDataLinking, with both codes listed.
        try
        {
            // The same block applies when the local tracking system is PRISARIA UK but the device was
            // configured for a different linking setup and already holds data.
            if (_dataLinkingId == Signatures.TrackingSystemPrisariaUk &&
                asagDevice.ApplicationHostInformation?.DataLinkingId != Signatures.TrackingSystemPrisariaUk)
                if (asagDevice.NumberOfPatients > 0 || asagDevice.NumberOfTests > 0)
                {
                    _logger.Error(
                        $"Device {asagDevice.Serial} has been used without a synchronized configuration from PC software. Data must be deleted upfront!");
                    codes.Add(StringResources.ApplicationHostVerificationService_DeviceUsageWithoutConfiguredTrackingSystem);
                    return (ApplicationHostVerificationResult.UnregisteredDevice, codes);
                }

            // Null-aware comparison, so a missing ApplicationSystem on one side and a present one
            // on the other counts as a different application.
            if (_applicationInformation?.ApplicationSystem !=
                asagDevice.ApplicationHostInformation?.ApplicationSystem)
            {
                _logger.Warning(
                    $"Device {asagDevice.Serial} has been configured using a different application which might lead to data loss when importing device data.");
                codes.Add(StringResources.ApplicationHostVerificationService_DeviceUsageWithOuterspaceApplication);
                result = ApplicationHostVerificationResult.ForeignApplication;
            }

            // Skipped when no local tracking-system configuration id was loaded; otherwise a
            // device with a different or missing DataLinkingId is flagged.
            if (_dataLinkingId != null && _dataLinkingId != asagDevice.ApplicationHostInformation?.DataLinkingId)
            {
                _logger.Warning(
                    $"Device {asagDevice.Serial} has been configured using a different data linking setup. This might lead to different configuration data which can lead to data loss when importing device data.");
                codes.Add(StringResources.ApplicationHostVerificationService_DeviceConfigurationWithDifferentDataLinking);
                result = ApplicationHostVerificationResult.DifferentDataLinking;
            }

            // Nullable Guid equality, so two missing provider ids count as the same provider and
            // enter this branch.
            if (_dataStoreProviderId == asagDevice.ApplicationHostInformation?.DataStoreProviderId)
            {
                if (_dataStoreSignature != asagDevice.ApplicationHostInformation?.DataStoreSignature)
                {
                    _logger.Warning(
                        $"Device {asagDevice.Serial} has been configured from a different data store. Configuration data might be different and can lead to data loss when importing device data.");
                    codes.Add(StringResources.ApplicationHostVerificationService_DeviceConfigurationFromDifferentInstallation);
                    result = ApplicationHostVerificationResult.DifferentDataStore;
                }

                // The machine name matters only for the VistaDb provider; a mismatch reuses the
                // DifferentDataStore result.
                if (_dataStoreProviderId == Signatures.VistaDb)
                {
                    if (_machineName != asagDevice.ApplicationHostInformation?.MachineName)
                    {
                        _logger.Warning(
                            $"Device {asagDevice.Serial} has been configured using another PC. Configuration data might be different and can lead to data loss when importing device data.");
                        codes.Add(StringResources.ApplicationHostVerificationService_DeviceConfigurationFromAnotherPcWithStandaloneDb);
                        result = ApplicationHostVerificationResult.DifferentDataStore;
                    }
                }
            }
            else
            {
                // A different provider adds its code but leaves the result unchanged, so the
                // result can still be Valid if no earlier check failed.
                _logger.Warning(
                    $"Device {asagDevice.Serial} has been configured from a different data store provider. Configuration data is different and might lead to data loss when importing device data.");
                codes.Add(StringResources.ApplicationHostVerificationService_DeviceConfigurationFromAnotherDataStoreProvider);
            }
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Failure while verifying application host information.");
            // Any exception during comparison yields Failure; the second element is default, which
            // is null rather than an empty list.
            return (ApplicationHostVerificationResult.Failure, default);
        }

        return (result, codes);
    }

    private void Initialize()
    {
        // Fast path that avoids taking the lock once the cache is filled.
        if(_isInitialized) return;

        lock (_initializationLocker)
        {
            // Re-checked inside the lock so that two threads racing past the first check load the
            // values only once.
            if(_isInitialized) return;

            // Exceptions from these loads are not caught here and propagate out of
            // IsSameInstallationAsLocal, because Initialize runs before its try block.
            _applicationInformation = _applicationSystemInformationService.Get();
            _dataLinkingId = _loadTrackingSystemConfigurationService.Load().TrackingSystemConfigurationId;
            var configurationStoreSignature = Signatures.DataStoreConfigurations;
            // The same configuration store signature selects both the provider id and the store
            // signature, so both describe one data store; a missing connection entry leaves the
            // provider id null.
            _dataStoreProviderId = _dataStoreConnectionInformationService.Load(configurationStoreSignature)?.ProviderId;
            _dataStoreSignature = _loadConfigurationDataStoreInformationService.Get(configurationStoreSignature);
            _machineName = System.Environment.MachineName ?? "";

            _isInitialized = true;
        }
    }

    /// <summary>
    /// Per-instance lock object guarding Initialize, so each service instance initializes
    /// independently.
    /// </summary>
    private readonly object _initializationLocker = new();
}
