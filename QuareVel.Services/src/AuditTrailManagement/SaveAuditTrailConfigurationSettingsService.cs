/*
 * Saves the audit trail settings to system configuration, then records that change as an audit
 * trail entry. Save writes the settings first. It then builds one session holding one Update data
 * entry, whose fields list the new EnableAuditTrail value and, when auditing is enabled, the
 * skipped components or a localized message saying there are none. The entry goes to the DTO audit
 * trail save service. Afterwards two data stores are reinitialized, and a failed audit save
 * becomes an exception. Every exception raised inside Save is logged and rethrown.
 */
using QuareVel.AuditTrail.Business.Contracts.Services;
using QuareVel.AuditTrail.Contracts.Model;
using QuareVel.AuditTrail.Contracts.Model.Settings;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Resources;
using QuareVel.SystemConfigurationManagement.Contracts.Services;
using QuareVel.SystemConfigurationManagement.Model;
using QuareVel.UserManagement.Contracts.Services;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace QuareVel.AuditTrailManagement
{
    /// <summary>
    /// Save Audit trail configuration settings service
    /// </summary>
    internal class SaveAuditTrailConfigurationSettingsService
        :ISaveConfigurationService<AuditTrailConfigurationSettings>
    {
        #region Fields

        /// <summary>
        /// Data Access logger
        /// </summary>
        private readonly ILogger _logger;

        /// <summary>
        /// Provides audit trail configuration settings from system configuration
        /// </summary>
        private readonly ISaveSystemConfigurationService<AuditTrailConfigurationSettings> _systemConfigurationSaveService;

        /// <summary>
        /// Supplies the patient-and-tests store and the configurations store, which Save
        /// reinitializes after writing.
        /// </summary>
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        /// <summary>
        /// Receives the session and entry built by Save; returns false with a message id on data
        /// store failure.
        /// </summary>
        private readonly ISaveDtoAuditTrailInformationService _auditTrailInformationSaveService;
        /// <summary>
        /// Supplies the user id and login name for the session; the authentication info may be
        /// null, in which case both stay null.
        /// </summary>
        private readonly IUserManagementSystemInformationService _userInformationService;
        /// <summary>
        /// Supplies the session timestamp.
        /// </summary>
        private readonly IProvideDateTimeInformation _dataDateTimeInformationService;

        /// <summary>
        /// Language for the no-skipped-components message, read once at construction, so a later
        /// change of system language is only seen by a new instance.
        /// </summary>
        private readonly CultureInfo _systemLanguageCultureInfo;
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes an instance of <see cref="SaveAuditTrailConfigurationSettingsService"/>.
        /// </summary>
        /// <param name="logFactoryService">Log factory service</param>
        /// <param name="dataDateTimeInformationService">Provides DateTime information using data communication layer</param>
        /// <param name="systemConfigurationSaveService">Provides audit trail configuration settings from system configuration</param>
        /// <param name="loadCommonSystemConfigurationSaveService">Provides common system configuration settings from standard configurations layer</param>
        /// <param name="dataStoreFactoryService">Data store factory service</param>
        /// <param name="auditTrailInformationSaveService">Audit trail information save service</param>
        /// <param name="userInformationService">User information service</param>
        /// <exception cref="ArgumentNullException">
        /// Thrown when the <paramref name="logFactoryService"/> is null or systemConfigurationSaveService is null</exception>
        public SaveAuditTrailConfigurationSettingsService(ILogFactoryService logFactoryService,
            IProvideDateTimeInformation dataDateTimeInformationService,
            ISaveSystemConfigurationService<AuditTrailConfigurationSettings> systemConfigurationSaveService,
            ILoadConfigurationService<CommonSystemConfiguration> loadCommonSystemConfigurationSaveService,
            IProvideDataStoreFactoryService dataStoreFactoryService,
            ISaveDtoAuditTrailInformationService auditTrailInformationSaveService,
            IUserManagementSystemInformationService userInformationService)
        {
            // Checked first, yet the logger is created only after every other dependency has been
            // checked and assigned.
            if (logFactoryService == null) throw new ArgumentNullException(nameof(logFactoryService));

            _dataDateTimeInformationService = dataDateTimeInformationService ?? throw new ArgumentNullException(nameof(dataDateTimeInformationService));
            _systemConfigurationSaveService = systemConfigurationSaveService ?? throw new ArgumentNullException(nameof(systemConfigurationSaveService));
            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _auditTrailInformationSaveService = auditTrailInformationSaveService ?? throw new ArgumentNullException(nameof(auditTrailInformationSaveService));
            _userInformationService = userInformationService ?? throw new ArgumentNullException(nameof(userInformationService));

            // Load runs here in the constructor; the CultureInfo constructor throws if
            // SystemLanguage is null or not a known culture name.
            _systemLanguageCultureInfo = new CultureInfo(loadCommonSystemConfigurationSaveService.Load().SystemLanguage);

            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        #endregion

        #region Implementation of ISaveConfigurationService<in AuditTrailConfigurationSettings>

        /// <summary>
        /// Saves audit trail configuration setting to configuration
        /// </summary>
        /// <param name="configuration">The settings to save.</param>
        public void Save(AuditTrailConfigurationSettings configuration)
        {
            // Both stores are fetched before the try block, so a failure here is not logged by the
            // catch below.
            IProvideDataStoreService databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);
            IProvideDataStoreService configurationStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

            try
            {
                // Same component signature and settings name that
                // LoadAuditTrailConfigurationSettingsService reads, so the loader returns what is
                // written here.
                _systemConfigurationSaveService.AddOrUpdateSystemConfiguration(Signatures.ComponentSystemConfiguration,
                    LoadAuditTrailConfigurationSettingsService.AuditTrailConfigurationSettings, configuration);

                // A fresh Guid per call makes every save a new session, so the DTO save service
                // always adds it rather than finding an existing one.
                AuditTrailSession session = new AuditTrailSession()
                {
                    Id = Guid.NewGuid(),
                    Origin = AuditTrailSignatures.SessionChangeAuditTrailConfiguration,
                    Timestamp = _dataDateTimeInformationService.Now,
                    UserId = _userInformationService.AuthenticationUserInformation?.UserId,
                    UserLoginName = _userInformationService.AuthenticationUserInformation?.UserLoginName,
                };

                // The entry id is created first so each field can carry it; the DTO save service
                // also sets each field's DataEntryId to this same id.
                Guid dataEntryId = Guid.NewGuid();
                List<AuditTrailEntityField> fields = new List<AuditTrailEntityField>()
                {
                    new AuditTrailEntityField()
                    {
                        Id = Guid.NewGuid(),
                        DataEntryId = dataEntryId,
                        Name = "@EnableAuditTrail",
                        Value = $"\"{configuration.EnableAuditTrail}\""
                    },
                };

                var dtoEntries = new List<DtoAuditTrailDataEntry>()
                {
                    new DtoAuditTrailDataEntry()
                    {
                        // The single entry of the session, so its Sequence is 0.
                        Id = dataEntryId,
                        SessionId = session.Id,
                        Sequence = 0,
                        EntityName = "AuditTrailConfigurationSettings",
                        Operation = AuditTrailOperation.Update,
                        Fields = fields
                    }
                };

                // When auditing is disabled, only the @EnableAuditTrail field is recorded.
                if (configuration.EnableAuditTrail)
                {
                    // A null list and an empty list both lead to the message branch, because
                    // null?.Any() == true is false.
                    if (configuration.SkippedAuditTrailComponents?.Any() == true)
                    {
                        // The fields list is the same instance the entry already holds, so fields
                        // added here are saved with it.
                        foreach (Guid skippedAuditTrailComponent in configuration.SkippedAuditTrailComponents)
                        {
                            // Example: {Guid.Empty, g1} adds one field for g1; a list of only
                            // Guid.Empty adds neither component fields nor the message.
                            if (skippedAuditTrailComponent != Guid.Empty)
                            {
                                fields.Add(new AuditTrailEntityField()
                                {
                                    Id = Guid.NewGuid(),
                                    DataEntryId = dataEntryId,
                                    Name = "@SkippedAuditTrailComponent",
                                    Value = $"\"{skippedAuditTrailComponent}\""
                                });
                            }
                        }
                    }
                    else
                    {
                        // The text may be null if the resource manager is null or the key is
                        // missing.
                        fields.Add(new AuditTrailEntityField()
                        {
                            Id = Guid.NewGuid(),
                            DataEntryId = dataEntryId,
                            Name = "@SkippedAuditTrailComponentMessage",
                            Value = StringResources.ResourceManager?.GetString("SaveAuditTrailConfigurationSettingsService_NoTablesSkippedMessaged", _systemLanguageCultureInfo)
                        });

                    }
                }

                // Together, session and entries make up the whole audit record saved in one call.
                var dtoAuditTrailInformation = new DtoAuditTrailInformation()
                {
                    Session = session,
                    Entries = dtoEntries
                };

                ( bool success, Guid? messageIdentifier ) = _auditTrailInformationSaveService.Save(dtoAuditTrailInformation);

                // Both stores are reinitialized whether or not the audit save succeeded, and
                // before the failure check; a null store is skipped.
                databaseStoreService?.Reinitialize();
                configurationStoreService?.Reinitialize();

                // The settings were already written before this check, so a failed audit save is
                // reported only as an exception.
                if (!success)
                {
                    // The message id from the save service is put into the exception text; the
                    // catch below logs it.
                    throw new InvalidOperationException($"Audit trail information could not be saved (message id: {messageIdentifier}).");
                }

            }
            catch (Exception e)
            {
                // Any exception, including the one thrown above, is logged once here.
                _logger.Error(e, "Failure while saving AuditTrail configuration settings.");
                // The bare throw keeps the original exception and stack trace for the caller.
                throw;
            }

        }
        #endregion
    }
}
