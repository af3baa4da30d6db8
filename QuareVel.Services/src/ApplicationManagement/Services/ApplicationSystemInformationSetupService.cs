using System;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.ApplicationManagement.Model;
using QuareVel.Assembly.Contracts.Model;
using QuareVel.Assembly.Contracts.Services;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Settings.Contracts.Services;
using QuareVel.TrackingManagement.Contracts;
using QuareVel.TrackingManagement.Model;
using ITypeResolverService = QuareVel.IoC.Contracts.Services.ITypeResolverService;

namespace QuareVel.ApplicationManagement.Services
{
    /// <summary>
    ///     The application system information setup service can be used to
    ///     setup information of the application, e.g. expiration date.
    /// </summary>
    internal class ApplicationSystemInformationSetupService : ISetupApplicationSystemInformationService
    {
        /// <summary>
        ///     The type resolver service.
        /// </summary>
        private readonly ITypeResolverService _typeResolverService;

        /// <summary>
        ///     The entry assembly service.
        /// </summary>
        private readonly IProvideEntryAssemblyService _entryAssemblyService;

        /// <summary>
        ///     The assembly information service.
        /// </summary>
        private readonly IProvideAssemblyInformationService _assemblyInformationService;

        /// <summary>
        ///     The internal settings storage.
        /// </summary>
        private readonly IProvideSettingsStorage _internalSettingsStorage;

        /// <summary>
        ///     The load tracking system configuration service.
        /// </summary>
        private readonly ILoadConfigurationService<TrackingSystemConfiguration> _loadTrackingSystemConfigurationService;

        /// <summary>
        ///     The load application system information service.
        /// </summary>
        private readonly IApplicationSystemInformationService _applicationSystemInformationService;

        /// <summary>
        ///     Initializes a new instance of the
        ///     <see cref="ApplicationSystemInformationSetupService" />
        ///     class.
        /// </summary>
        /// <param name="typeResolverService">
        ///     The type resolver service is used to
        ///     resolve types.
        /// </param>
        /// <param name="entryAssemblyService">
        ///     The entry assembly service can provide
        ///     the assembly entry point.
        /// </param>
        /// <param name="assemblyInformationService">
        ///     The assembly information service.
        /// </param>
        /// <param name="internalSettingsStorage">
        ///     The internal settings storage is used to save and load the information
        ///     securely.
        /// </param>
        /// <param name="applicationSystemInformationService">
        /// The application system information service.
        /// </param>
        /// <param name="loadTrackingSystemConfigurationService">
        /// The load tracking system configuration service.
        /// </param>
        public ApplicationSystemInformationSetupService(
            ITypeResolverService typeResolverService,
            IProvideEntryAssemblyService entryAssemblyService,
            IProvideAssemblyInformationService assemblyInformationService,
            IProvideSettingsStorage internalSettingsStorage,
            IApplicationSystemInformationService applicationSystemInformationService,
            ILoadConfigurationService<TrackingSystemConfiguration> loadTrackingSystemConfigurationService)
        {
            _typeResolverService = typeResolverService ?? throw new ArgumentNullException(nameof(typeResolverService));
            _entryAssemblyService = entryAssemblyService ?? throw new ArgumentNullException(nameof(entryAssemblyService));
            _assemblyInformationService = assemblyInformationService ?? throw new ArgumentNullException(nameof(assemblyInformationService));
            _internalSettingsStorage = internalSettingsStorage ?? throw new ArgumentNullException(nameof(internalSettingsStorage));
            _applicationSystemInformationService =
                applicationSystemInformationService ?? throw new ArgumentNullException(nameof(applicationSystemInformationService));
            _loadTrackingSystemConfigurationService = loadTrackingSystemConfigurationService ??
                                                      throw new ArgumentNullException(
                                                          nameof(loadTrackingSystemConfigurationService));
        }

        /// <summary>
        ///     Sets up the type of the application.
        /// </summary>
        /// <param name="applicationSystem">
        ///     The application system identifies the "system" of applications,
        ///     e.g. "PathTrack" or "Mira".
        /// </param>
        /// <param name="applicationBranding">
        ///     The application branding.
        /// </param>
        /// <param name="applicationTitle">
        ///     The application title.
        /// </param>
        /// <returns>
        ///     The <see cref="bool" />.
        /// </returns>
        public bool Setup(ApplicationSystem applicationSystem, ApplicationBranding applicationBranding, string applicationTitle)
        {
            var applicationInformationToStore = new ApplicationInformation
            {
                ApplicationTitle = applicationTitle,
                ApplicationSystem = applicationSystem,
                ApplicationBranding = applicationBranding,
                DataLinkingConfigurationName = null
            };
            // Without an entry assembly there is no version, checksum or expiration date, and the
            // release type is Development.
            var entryAssembly = _entryAssemblyService.Get();
            if (entryAssembly != null)
            {
                applicationInformationToStore.Version = entryAssembly.GetName().Version?.ToString();
                // A missing version gives revision 0.
                applicationInformationToStore.Revision = entryAssembly.GetName().Version?.Revision ?? 0;
                applicationInformationToStore.SoftwareRelease = Convert(_assemblyInformationService.GetSoftwareReleaseType(entryAssembly));
                applicationInformationToStore.ExpirationDate =
                    _assemblyInformationService.GetExpirationDate(entryAssembly);
                applicationInformationToStore.ApplicationSha = _assemblyInformationService.GetSha(entryAssembly);
            }
            else
            {
                applicationInformationToStore.SoftwareRelease = SoftwareRelease.Development;
            }

            // The release type is added to the title of any build that is not Release, e.g. "Title
            // [Development]".
            if (applicationInformationToStore.SoftwareRelease != SoftwareRelease.Release)
            {
                applicationInformationToStore.ApplicationTitle =
                    $"{applicationInformationToStore.ApplicationTitle} [{applicationInformationToStore.SoftwareRelease}]";
            }

            // The expiration date is added after the release tag in the short date format of the
            // current culture.
            if (applicationInformationToStore.ExpirationDate.HasValue)
            {
                applicationInformationToStore.ApplicationTitle =
                    $"{applicationInformationToStore.ApplicationTitle} [Expiration: {applicationInformationToStore.ExpirationDate:d}]";
            }

            // A failed store returns false and leaves earlier stored information unchanged.
            if (!_internalSettingsStorage.TryStore(
                    nameof(ApplicationInformation),
                    applicationInformationToStore))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Setup the db dependant stuff like the application title
        /// The db creation needs to happen first
        /// </summary>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public bool SetupDbDependant()
        {
            // Runs after setup and after the database exists, since it loads configuration and
            // reads stored information.
            var trackingSystemConfiguration = _loadTrackingSystemConfigurationService.Load();
            var loadedApplicationInformation = _applicationSystemInformationService.Get();

            // The tracking system name is only added when a configuration id exists and a service
            // is registered under that id.
            if (trackingSystemConfiguration.TrackingSystemConfigurationId.HasValue)
            {
                if (_typeResolverService
                    .IsResolvable<IProvideCommonTrackingSystemInformationService>(
                        trackingSystemConfiguration.TrackingSystemConfigurationId.Value))
                {
                    var commonTrackingSystemInformationService =
                        _typeResolverService
                            .Resolve<IProvideCommonTrackingSystemInformationService>(
                                trackingSystemConfiguration.TrackingSystemConfigurationId.Value);
                    var provideTrackingHistoryFilterNavigationModelService = commonTrackingSystemInformationService.GetName();
                    if (!string.IsNullOrEmpty(provideTrackingHistoryFilterNavigationModelService))
                    {
                        // The title is changed only on the loaded object and is never stored here,
                        // so calling this twice can append the name twice if the object is shared.
                        loadedApplicationInformation.ApplicationTitle = loadedApplicationInformation.ApplicationTitle +
                                                            " - " + provideTrackingHistoryFilterNavigationModelService;
                    }
                }
            }

            // Resolved through the concrete class it was registered under; this call is not
            // guarded and throws if it cannot be resolved.
            SystemConfigurationCapabilitiesProviderService systemConfigurationCapabilitiesProviderService =
                _typeResolverService
                    .Resolve<SystemConfigurationCapabilitiesProviderService>();

            loadedApplicationInformation.SystemConfigurationCapabilities = systemConfigurationCapabilitiesProviderService.Get();
            // Always reports success; any failure shows up as an exception instead.
            return true;
        }

        /// <summary>
        ///     The convert.
        /// </summary>
        /// <param name="softwareReleaseType">
        ///     The version type.
        /// </param>
        /// <returns>
        ///     The <see cref="SoftwareRelease" />.
        /// </returns>
        private SoftwareRelease Convert(SoftwareReleaseType softwareReleaseType)
        {
            // Each release type maps to the release of the same name; an unknown type falls back to
            // Development so that the title gets a release tag.
            switch (softwareReleaseType)
            {
                case SoftwareReleaseType.Development:
                    return SoftwareRelease.Development;
                case SoftwareReleaseType.Nightly:
                    return SoftwareRelease.Nightly;
                case SoftwareReleaseType.Evaluation:
                    return SoftwareRelease.Evaluation;
                case SoftwareReleaseType.Beta:
                    return SoftwareRelease.Beta;
                case SoftwareReleaseType.RC:
                    return SoftwareRelease.ReleaseCandidate;
                case SoftwareReleaseType.Release:
                    return SoftwareRelease.Release;
                default:
                    return SoftwareRelease.Development;
            }
        }
    }
}
