/*
 * Records a connecting device in the instrument store and answers whether a serial is already
 * stored, each in a synchronous and an asynchronous form with the same logic. Registration opens
 * an audited transaction for the current user and looks the serial up. It then either refreshes
 * the stored instrument's version, language, type, manufacturer and last-connected fields, or,
 * unless the tracking configuration excludes it, converts the device into a new instrument and
 * adds it. The existence check opens the store without an audit session and only reads. Each
 * method logs failures, turns data store errors into a failed result and rethrows all others.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;
using QuareVel.JALROVEX.Model.DeviceManagement;
using QuareVel.JALROVEX.Services.Contracts.DeviceManagement.Converter;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Dto;
using QuareVel.Dto.InstrumentManagement;
using QuareVel.InstrumentManagement;
using QuareVel.InstrumentManagement.Contracts.Services;
using QuareVel.InstrumentManagement.Model;
using QuareVel.Logger.Contracts.Services;
using QuareVel.JALROVEX.Services.Model;
using QuareVel.AuditTrail.Contracts.Model;
using QuareVel.PatientManagement;
using QuareVel.TrackingManagement.Model;
using QuareVel.UserManagement.Contracts.Services;

namespace QuareVel.JALROVEX.Services.DeviceManagement
{
    /// <summary>
    /// Holds only readonly services, and each call asks the factory for its data store afresh.
    /// </summary>
    internal class InstrumentRegistrationService : IRegisterInstrumentService<AsagDevice>
    {
        private readonly ILogger _logger;
        /// <summary>
        /// This is the only clock used for audit timestamps and LastConnected values, and it is
        /// read anew at each use.
        /// </summary>
        private readonly IProvideDateTimeInformation _dateTimeProviderService;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        private readonly ILoadInstrumentListService _instrumentLoadService;
        private readonly ISaveInstrumentService _instrumentSaveService;
        private readonly ILoadConfigurationService<TrackingSystemConfiguration> _trackingSystemConfigurationService;
        private readonly IConvertAsagDeviceService _asagDeviceConverterService;
        private readonly IUserManagementSystemInformationService _userInformationService;

        /// <summary>
        /// Every dependency is required, and the first null argument throws ArgumentNullException.
        /// The log factory is used only to create the named logger and is not kept.
        /// </summary>
        public InstrumentRegistrationService(ILogFactoryService logFactoryService,
            IProvideDataStoreFactoryService dataStoreFactoryService,
            ILoadInstrumentListService instrumentLoadService,
            ISaveInstrumentService instrumentSaveService, IConvertAsagDeviceService asagDeviceConverterService,
            ILoadConfigurationService<TrackingSystemConfiguration> trackingSystemConfigurationService,
            IProvideDateTimeInformation dateTimeProviderService,
            IUserManagementSystemInformationService userInformationService)
        {
            if (logFactoryService == null) throw new ArgumentNullException(nameof(logFactoryService));

            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _instrumentLoadService = instrumentLoadService ?? throw new ArgumentNullException(nameof(instrumentLoadService));
            _instrumentSaveService = instrumentSaveService ?? throw new ArgumentNullException(nameof(instrumentSaveService));
            _asagDeviceConverterService = asagDeviceConverterService ?? throw new ArgumentNullException(nameof(asagDeviceConverterService));
            _trackingSystemConfigurationService = trackingSystemConfigurationService ?? throw new ArgumentNullException(nameof(trackingSystemConfigurationService));
            _dateTimeProviderService = dateTimeProviderService ?? throw new ArgumentNullException(nameof(dateTimeProviderService));
            _userInformationService = userInformationService ?? throw new ArgumentNullException(nameof(userInformationService));

            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        #region IRegisterInstrumentService implementation

        /// <summary>
        /// Returns success even when the lookup reports failure or when an unknown device is not
        /// added. A failed result comes only from a DataStoreException, and any other exception is
        /// rethrown after rollback.
        /// </summary>
        public DtoBusinessEntity Register(AsagDevice instrument)
        {
            // Obtained before the try, so an exception from the factory itself propagates without
            // any rollback.
            var databaseStoreService =
                _dataStoreFactoryService.Get<IProvideDataStoreService>(Signatures.DataStoreConfigurations);

            try
            {
                // User information may be null, and the null-conditional reads then leave UserId
                // and UserLoginName null while the session still starts.
                var userInformation = _userInformationService.AuthenticationUserInformation;
                var trackingSession = new AuditTrailSession
                {
                    Id = Guid.NewGuid(),
                    Origin = AuditTrailSignatures.SessionOriginDeviceConnection,
                    Timestamp = _dateTimeProviderService.Now,
                    UserId = userInformation?.UserId,
                    UserLoginName = userInformation?.UserLoginName
                };

                // All loads and saves below run inside this audited transaction. It is closed by
                // Commit on the normal path or by Rollback in either catch.
                databaseStoreService.StartTransaction(trackingSession);

                // The lookup matches on serial only, so device type and manufacturer play no part
                // in finding an existing record.
                var result = _instrumentLoadService.LoadByFilter(new DtoInstrumentLoadFilter {Serial = instrument.Serial});

                // A failed lookup skips both the update and the add, yet control still falls
                // through to Commit and success.
                if (result.IsOperationSuccessful)
                {
                    // Only the first match is used: if two stored entities share serial X, only
                    // the first one returned is refreshed.
                    var registerInstrument = result.Entities.FirstOrDefault();
                    if (registerInstrument?.Instrument != null)
                    {
                        // Name and Serial keep their stored values, and only version, language,
                        // type, manufacturer and LastConnected are overwritten from the device.
                        registerInstrument.Instrument.SoftwareVersion = instrument.FirmwareVersion;
                        registerInstrument.Instrument.FirmwareBuildNumber = instrument.FirmwareBuild;
                        registerInstrument.Instrument.HardwareVersion = instrument.HardwareVersion;
                        registerInstrument.Instrument.LanguagePackName = instrument.SupportedLanguages;
                        // Now is read again here, so LastConnected can differ slightly from the
                        // session Timestamp.
                        registerInstrument.Instrument.LastConnected = _dateTimeProviderService.Now;
                        registerInstrument.Instrument.DeviceType = (ushort?)instrument.DeviceType;
                        registerInstrument.Instrument.Manufacturer = (short?)instrument.ManufacturerCode;

                        _instrumentSaveService.UpdateInstrument(registerInstrument.Instrument);
                    }
                    
                    // This condition is the exact opposite of the one above, and the update does
                    // not replace Instrument, so exactly one branch runs. No entity, or an entity
                    // without an Instrument, takes the add path.
                    if (registerInstrument?.Instrument == null)
                    {
                        // The configuration is loaded only when an add might be needed, not on
                        // every connection.
                        var trackingSystemConfiguration = _trackingSystemConfigurationService.Load();

                        // Under the PRISARIA UK tracking setup unknown devices are never added
                        // automatically. The connection still commits and reports success.
                        if (trackingSystemConfiguration.TrackingSystemConfigurationId != Signatures.TrackingSystemPrisariaUk)
                        {
                            // LastConnected is set right after conversion because the converter
                            // leaves it empty.
                            var newInstrument = _asagDeviceConverterService.Convert(instrument);
                            newInstrument.LastConnected = _dateTimeProviderService.Now;

                            _instrumentSaveService.AddInstrument(newInstrument);
                        }
                    }
                }

                // Reached on every non-throwing path, including the failed-lookup and
                // excluded-configuration cases.
                databaseStoreService.Commit();
            }
            catch (DataStoreException dsex)
            {
                // Rolls back the whole transaction, so no partial update or add is kept. The
                // caller gets a failed result carrying DataStoreSaveFailure instead of an
                // exception.
                databaseStoreService.Rollback();
                _logger.Error(dsex, $"Data store failure while registering instrument with serial \"{instrument.Serial}\" of type \"{instrument.DeviceType}\".");
                return new DtoBusinessEntity(false, PatientManagementMessageIds.DataStoreSaveFailure);
            }
            catch (Exception ex)
            {
                // Any other exception also rolls back and is then rethrown with a bare throw, so
                // the original stack trace is preserved.
                databaseStoreService.Rollback();
                _logger.Error(ex, $"Failure while registering instrument with serial \"{instrument.Serial}\" of type \"{instrument.DeviceType}\".");
                throw;
            }

            return new DtoBusinessEntity(true);
        }
        /// <summary>
        /// Mirrors Register step for step and awaits the load and save calls with the caller's
        /// token. StartTransaction, the configuration Load, the conversion and Commit stay
        /// synchronous.
        /// </summary>
        public async Task<DtoBusinessEntity> RegisterAsync(AsagDevice instrument, CancellationToken cancellationToken)
        {
            var databaseStoreService =
                _dataStoreFactoryService.Get<IProvideDataStoreService>(Signatures.DataStoreConfigurations);

            try
            {
                var userInformation = _userInformationService.AuthenticationUserInformation;
                var trackingSession = new AuditTrailSession
                {
                    Id = Guid.NewGuid(),
                    Origin = AuditTrailSignatures.SessionOriginDeviceConnection,
                    Timestamp = _dateTimeProviderService.Now,
                    UserId = userInformation?.UserId,
                    UserLoginName = userInformation?.UserLoginName
                };
                
                databaseStoreService.StartTransaction(trackingSession);

                // The token reaches only the load and save calls, so it cannot stop the commit
                // once those have returned.
                var result = await _instrumentLoadService.LoadByFilterAsync(new DtoInstrumentLoadFilter { Serial = instrument.Serial }, cancellationToken);

                if (result.IsOperationSuccessful)
                {
                    var registerInstrument = result.Entities.FirstOrDefault();
                    if (registerInstrument?.Instrument != null)
                    {
                        registerInstrument.Instrument.SoftwareVersion = instrument.FirmwareVersion;
                        registerInstrument.Instrument.FirmwareBuildNumber = instrument.FirmwareBuild;
                        registerInstrument.Instrument.HardwareVersion = instrument.HardwareVersion;
                        registerInstrument.Instrument.LanguagePackName = instrument.SupportedLanguages;
                        registerInstrument.Instrument.LastConnected = _dateTimeProviderService.Now;
                        registerInstrument.Instrument.DeviceType = (ushort?)instrument.DeviceType;
                        registerInstrument.Instrument.Manufacturer = (short?)instrument.ManufacturerCode;

                        await _instrumentSaveService.UpdateInstrumentAsync(registerInstrument.Instrument, cancellationToken);
                    }

                    if (registerInstrument?.Instrument == null)
                    {
                        var trackingSystemConfiguration = _trackingSystemConfigurationService.Load();

                        // Same configuration gate as Register: an excluded configuration skips the
                        // add but still commits and reports success.
                        if (trackingSystemConfiguration.TrackingSystemConfigurationId != Signatures.TrackingSystemPrisariaUk)
                        {
                            var newInstrument = _asagDeviceConverterService.Convert(instrument);
                            newInstrument.LastConnected = _dateTimeProviderService.Now;

                            await _instrumentSaveService.AddInstrumentAsync(newInstrument, cancellationToken);
                        }
                    }
                }

                databaseStoreService.Commit();
            }
            catch (DataStoreException dsex)
            {
                // Same mapping as Register, so data store errors become a failed result, and the
                // log text ends in "(async)".
                databaseStoreService.Rollback();
                _logger.Error(dsex, $"Data store failure while registering instrument with serial \"{instrument.Serial}\" of type \"{instrument.DeviceType}\" (async).");
                return new DtoBusinessEntity(false, PatientManagementMessageIds.DataStoreSaveFailure);
            }
            catch (Exception ex)
            {
                // Any exception that is not a DataStoreException rolls back and is rethrown,
                // whatever its source.
                databaseStoreService.Rollback();
                _logger.Error(ex, $"Failure while registering instrument with serial \"{instrument.Serial}\" of type \"{instrument.DeviceType}\" (async).");
                throw;
            }

            return new DtoBusinessEntity(true);
        }

        /// <summary>
        /// Answers true only when the lookup succeeds and returns at least one entity; a serial
        /// with zero matches gives Any() false. A failed lookup also gives false, and the result
        /// does not tell the two cases apart.
        /// </summary>
        public DtoBusinessEntity IsRegistered(string deviceSerial)
        {
            var databaseStoreService =
                _dataStoreFactoryService.Get<IProvideDataStoreService>(Signatures.DataStoreConfigurations);

            // Starts true and is cleared only in the catch blocks. The finally therefore commits
            // on both normal returns, the failed-lookup one included, and rolls back after any
            // caught exception.
            var isOperationSuccessfully = true;
            try
            {
                // Opened with a null session, unlike the registration paths, so no audit session
                // is attached to this read-only check.
                databaseStoreService.Start(null);

                var result = _instrumentLoadService.LoadByFilter(new DtoInstrumentLoadFilter { Serial = deviceSerial });
                
                if (!result.IsOperationSuccessful)
                {
                    return new DtoBusinessEntity(false);
                }

                // The return value is built before the finally runs, so Commit happens after Any()
                // has been evaluated.
                return new DtoBusinessEntity(result.Entities.Any());
            }
            catch (DataStoreException dsex)
            {
                // Cleared before returning so the finally rolls back instead of committing.
                isOperationSuccessfully = false;
                _logger.Error(dsex, $"Data store failure while registering instrument with serial \"{deviceSerial}\".");
                return new DtoBusinessEntity(false, PatientManagementMessageIds.DataStoreSaveFailure);
            }
            catch (Exception ex)
            {
                isOperationSuccessfully = false;
                _logger.Error(ex, $"Failure while registering instrument with serial \"{deviceSerial}\".");
                // The finally runs before the rethrown exception leaves the method, so the
                // rollback still happens.
                throw;
            }
            finally
            {
                // Exactly one of Commit or Rollback runs on every exit from the try, whether by
                // return or by exception.
                if (isOperationSuccessfully)
                {
                    databaseStoreService.Commit();
                }
                else
                {
                    databaseStoreService.Rollback();
                }
            }
        }
        /// <summary>
        /// Async twin of IsRegistered with the same result rules and finally handling; only the
        /// load is awaited under the caller's token.
        /// </summary>
        public async Task<DtoBusinessEntity> IsRegisteredAsync(string deviceSerial, CancellationToken cancellationToken)
        {
            var databaseStoreService =
                _dataStoreFactoryService.Get<IProvideDataStoreService>(Signatures.DataStoreConfigurations);

            var isOperationSuccessfully = true;
            try
            {
                databaseStoreService.Start(null);

                var result = await _instrumentLoadService.LoadByFilterAsync(new DtoInstrumentLoadFilter { Serial = deviceSerial }, cancellationToken);
                
                if (!result.IsOperationSuccessful)
                {
                    return new DtoBusinessEntity(false);
                }

                return new DtoBusinessEntity(result.Entities.Any());
            }
            catch (DataStoreException dsex)
            {
                // Cleared so the finally rolls back; the result is the same failed
                // DataStoreSaveFailure entity as in IsRegistered.
                isOperationSuccessfully = false;
                _logger.Error(dsex, $"Data store failure while registering instrument with serial \"{deviceSerial}\" async.");
                return new DtoBusinessEntity(false, PatientManagementMessageIds.DataStoreSaveFailure);
            }
            catch (Exception ex)
            {
                isOperationSuccessfully = false;
                _logger.Error(ex, $"Failure while registering instrument with serial \"{deviceSerial}\" async.");
                throw;
            }
            finally
            {
                // This finally runs only after the awaited load has completed or faulted, never
                // while it is still pending.
                if (isOperationSuccessfully)
                {
                    databaseStoreService.Commit();
                }
                else
                {
                    databaseStoreService.Rollback();
                }
            }
        }

        #endregion
    }
}
