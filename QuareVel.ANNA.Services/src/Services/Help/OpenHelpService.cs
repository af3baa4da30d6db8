/*
 * Builds the path of a language-specific PDF manual under the installation's Help folder and asks
 * an external-process service to open it. TryOpenHelp takes the application system name and picks
 * the authenticated user's language, falling back to the system language from common
 * configuration. From these it composes a file name such as "<system>_Manual_<language>.PDF". It
 * returns false early when the installation folder is blank; otherwise its result is whatever the
 * open service reports. The constructor null-checks the five injected services once and holds them
 * read-only, so the method never re-checks them.
 */
namespace QuareVel.ANNA.Services.Services.Help
{
    using System.IO;
    using ANNA.Services.Contracts.Help;
    using global::QuareVel.ApplicationManagement.Contracts.Services;
    using Configuration.Contracts.Services;
    using Infrastructure.Shell;
    using SystemConfigurationManagement.Model;
    using UserManagement.Contracts.Services;
    using global::QuareVel.ApplicationManagement.Model;

    /// <summary>
    /// Service for opening help files.
    /// </summary>
    internal class OpenHelpService : IOpenHelpService
    {
        /// <summary>
        /// Common system settings load service.
        /// </summary>
        private readonly ILoadConfigurationService<CommonSystemConfiguration> _commonSystemConfigurationLoadingService;

        /// <summary>
        /// Application information provider.
        /// </summary>
        private readonly IApplicationSystemInformationService _applicationSystemInformationService;

        /// <summary>
        /// Application environment information provider.
        /// </summary>
        private readonly IApplicationEnvironmentInformationService _applicationEnvironmentInformationService;

        /// <summary>
        /// User information provider.
        /// </summary>
        private readonly IUserManagementSystemInformationService _userManagementSystemInformationService;

        /// <summary>
        /// Open file in external process service.
        /// </summary>
        private readonly IOpenFileInExternalProcessService _openExternalProcessService;

        /// <summary>
        /// Initializes a new instance of the <see cref="OpenHelpService"/> class.
        /// </summary>
        /// <param name="commonSystemConfigurationLoadingService">Common system settings load service.</param>
        /// <param name="applicationSystemInformationService">Application information provider.</param>
        /// <param name="applicationEnvironmentInformationService">Application environment information provider.</param>
        /// <param name="userManagementSystemInformationService">User information provider.</param>
        /// <param name="openExternalProcessService">Open file in external process service.</param>
        public OpenHelpService(ILoadConfigurationService<CommonSystemConfiguration> commonSystemConfigurationLoadingService,
                               IApplicationSystemInformationService applicationSystemInformationService,
                               IApplicationEnvironmentInformationService applicationEnvironmentInformationService,
                               IUserManagementSystemInformationService userManagementSystemInformationService,
                               IOpenFileInExternalProcessService openExternalProcessService)
        {
            // Each dependency is rejected at construction, so a missing service fails when the
            // container resolves this class rather than on the first help request.
            _commonSystemConfigurationLoadingService = commonSystemConfigurationLoadingService ?? throw new ArgumentNullException(nameof(commonSystemConfigurationLoadingService));
            _applicationSystemInformationService = applicationSystemInformationService ?? throw new ArgumentNullException(nameof(applicationSystemInformationService));
            _applicationEnvironmentInformationService = applicationEnvironmentInformationService ?? throw new ArgumentNullException(nameof(applicationEnvironmentInformationService));
            _userManagementSystemInformationService = userManagementSystemInformationService ?? throw new ArgumentNullException(nameof(userManagementSystemInformationService));
            _openExternalProcessService = openExternalProcessService ?? throw new ArgumentNullException(nameof(openExternalProcessService));
        }


        /// <summary>
        /// Tries to open the help file.
        /// </summary>
        /// <returns><c>true</c> if it worked, otherwise <c>false</c>.</returns>
        public bool TryOpenHelp()
        {
            ApplicationInformation applicationInformation = this._applicationSystemInformationService.Get();

            // String interpolation turns ApplicationSystem into its text form and yields an empty
            // string if it is null, so this line itself never throws on a null value.
            var                    fileName               = $"{applicationInformation.ApplicationSystem}";

            // The null-conditional access gives null when there is no authenticated user, which
            // the selection below treats like a blank language.
            var                    userLanguage           = this._userManagementSystemInformationService.AuthenticationUserInformation?.UserLanguage;
            // Configuration is loaded on every call rather than cached here, so the fallback
            // language follows the configuration that is current when help is opened.
            var                    systemLanguage         = this._commonSystemConfigurationLoadingService.Load().SystemLanguage;
            // Example: user language "   " and system language "en" gives "en", because
            // whitespace-only counts as unset; a user language "de" would win over the system
            // language.
            var                    language               = !string.IsNullOrWhiteSpace(userLanguage) ? userLanguage : systemLanguage;

            // Example: ApplicationSystem "Lab" with language "en" gives "Lab_Manual_en.PDF"; the
            // extension is written in upper case.
            var                    helpFileName           = fileName + "_Manual_" + language + ".PDF";
            
            var                    installationFolder     = this._applicationEnvironmentInformationService.Get().InstallationFolder;

            // Path.Combine throws on a null path and would build a relative "Help\..." path from
            // an empty one, so a blank folder ends the attempt with false instead.
            if (string.IsNullOrWhiteSpace(installationFolder))
            {
                return false;
            }

            String                 helpDirectory          = Path.Combine(installationFolder, "Help");
            var                    helpFile               = Path.Combine(helpDirectory, helpFileName);

            // The boolean from the external-process service is passed straight through as this
            // method's result.
            return this._openExternalProcessService.TryOpen(helpFile);
        }
    }
}
