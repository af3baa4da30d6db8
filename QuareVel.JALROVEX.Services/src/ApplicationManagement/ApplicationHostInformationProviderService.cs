/*
 * Gathers a snapshot of where and by whom the application is running. It collects the application
 * system and SHA, the tracking configuration id, the data store provider and signature, the
 * authenticated user, and the machine and OS account. The constructor only stores the injected
 * services and builds a logger. Get does all the work on each call, reading each source in turn
 * into a fresh ApplicationHostInformation. Any exception from any source is logged and turns the
 * whole result into null rather than a partly filled object.
 */
using System;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.JALROVEX.Model.SoftwareInformation;
using QuareVel.JALROVEX.Services.Contracts.ApplicationManagement;
using QuareVel.JALROVEX.Services.Model;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.DatabaseSynchronizationManagement.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.TrackingManagement.Model;
using QuareVel.UserManagement.Contracts.Services;

namespace QuareVel.JALROVEX.Services.ApplicationManagement
{
    internal class ApplicationHostInformationProviderService: IProvideApplicationHostInformationService
    {
        private readonly ILogger _logger;
        private readonly IApplicationSystemInformationService _applicationSystemInformationService;
        private readonly IProvideDataStoreConnectionInformationService _dataStoreConnectionInformationService;
        private readonly IProvideDatabaseSynchronizationInformationService _loadConfigurationDataStoreInformationService;
        private readonly IUserManagementSystemInformationService _userManagementInformationService;
        private readonly ILoadConfigurationService<TrackingSystemConfiguration> _loadTrackingSystemConfigurationService;

        /// <summary>
        /// Every dependency is required; a null one throws ArgumentNullException, and the logger is
        /// created only after all checks pass.
        /// </summary>
        public ApplicationHostInformationProviderService(ILogFactoryService logFactoryService,
                                                         IApplicationSystemInformationService applicationSystemInformationService,
                                                         IProvideDataStoreConnectionInformationService dataStoreConnectionInformationService,
                                                         IProvideDatabaseSynchronizationInformationService loadConfigurationDataStoreInformationService,
                                                         IUserManagementSystemInformationService userManagementInformationService,
                                                         ILoadConfigurationService<TrackingSystemConfiguration> loadTrackingSystemConfigurationService)
        {
            // The log factory is checked on its own because it is not kept; it is used once below
            // to create the logger.
            if (logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            _applicationSystemInformationService = applicationSystemInformationService ?? throw new ArgumentNullException(nameof(applicationSystemInformationService));
            _dataStoreConnectionInformationService = dataStoreConnectionInformationService ?? throw new ArgumentNullException(nameof(dataStoreConnectionInformationService));
            _loadConfigurationDataStoreInformationService = loadConfigurationDataStoreInformationService ?? throw new ArgumentNullException(nameof(loadConfigurationDataStoreInformationService));
            _userManagementInformationService = userManagementInformationService ?? throw new ArgumentNullException(nameof(userManagementInformationService));
            _loadTrackingSystemConfigurationService = loadTrackingSystemConfigurationService ?? throw new ArgumentNullException(nameof(loadTrackingSystemConfigurationService));

            _logger = logFactoryService.Create(Constants.LoggerName);
        }
        
        public ApplicationHostInformation Get()
        {
            // A new instance is built on every call, so callers do not share an object between
            // calls.
            var applicationHostInformation = new ApplicationHostInformation();

            try
            {
                var applicationInformation = _applicationSystemInformationService.Get();
                applicationHostInformation.ApplicationSystem = applicationInformation.ApplicationSystem;
                applicationHostInformation.ApplicationSha = applicationInformation.ApplicationSha;
                
                // Load's result is dereferenced directly, so a null configuration ends in the
                // catch block and a null return.
                applicationHostInformation.DataLinkingId = _loadTrackingSystemConfigurationService.Load().TrackingSystemConfigurationId;
                // The same id feeds both data store lookups, so the provider id and the signature
                // describe one store.
                var dataStoreId = Signatures.DataStoreConfigurations;
                applicationHostInformation.DataStoreProviderId = _dataStoreConnectionInformationService.Load(dataStoreId)?.ProviderId;
                applicationHostInformation.DataStoreSignature = _loadConfigurationDataStoreInformationService.Get(dataStoreId);
                
                // With no authenticated user, both user fields stay null instead of throwing.
                applicationHostInformation.ApplicationUserId = _userManagementInformationService.AuthenticationUserInformation?.UserId;
                applicationHostInformation.ApplicationUserLoginName = _userManagementInformationService.AuthenticationUserInformation?.UserLoginName;
                // Falls back to an empty string so the machine name is never null.
                applicationHostInformation.MachineName = Environment.MachineName ?? "";
                applicationHostInformation.OsUserName = Environment.UserDomainName + "\\" + Environment.UserName;
            }
            catch (Exception e)
            {
                // Errors are logged rather than rethrown, so callers must treat null as
                // information that could not be loaded.
                _logger.Error(e, "Failure while loading application host information.");
                return null;
            }

            return applicationHostInformation;
        }
    }
}
