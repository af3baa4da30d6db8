/*
 * Works out where the application keeps its shared data and where it is installed. Get first looks
 * for a value stored under the type's name, which is the key
 * ApplicationEnvironmentInformationSetupService.Setup writes to. When nothing is stored, it builds
 * a fallback from the branding and system given by the system information service, placed under
 * the common application data folder, and uses the running process's directory as the installation
 * folder. The fallback is never stored, so it is rebuilt on every call until Setup has stored a
 * value.
 */
namespace QuareVel.ApplicationManagement.Services;

using Contracts.Services;
using Model;
using Settings.Contracts.Services;
using System;
using System.Diagnostics;
using System.IO;

/// <summary>
///     The application environment information service.
/// </summary>
internal class ApplicationEnvironmentInformationService : IApplicationEnvironmentInformationService
{
    /// <summary>
    ///     The settings storage.
    /// </summary>
    private readonly IProvideSettingsStorage _settingsStorage;

    /// <summary>
    ///     The application system Information service.
    /// </summary>
    private readonly IApplicationSystemInformationService _applicationSystemInformationService;

    /// <summary>
    ///     The entry assembly service.
    /// </summary>
    private readonly Assembly.Contracts.Services.IProvideEntryAssemblyService _entryAssemblyService;

    /// <summary>
    ///     Initializes a new instance of the <see cref="IApplicationEnvironmentInformationService" />
    ///     class.
    /// </summary>
    /// <param name="settingsStorage">
    ///     The settings Storage.
    /// </param>
    /// <param name="applicationSystemInformationService">
    ///     The application system information service.
    /// </param>
    /// <param name="entryAssemblyService">
    ///     The entry assembly service.
    /// </param>
    public ApplicationEnvironmentInformationService(
        IProvideSettingsStorage settingsStorage,
        IApplicationSystemInformationService applicationSystemInformationService,
        Assembly.Contracts.Services.IProvideEntryAssemblyService entryAssemblyService)
    {
        // Each dependency is checked here, so a missing one fails at construction rather than on
        // the first Get.
        _settingsStorage = settingsStorage ?? throw new ArgumentNullException(nameof(settingsStorage));
        _applicationSystemInformationService = applicationSystemInformationService ??
                                               throw new ArgumentNullException(nameof(applicationSystemInformationService));
        _entryAssemblyService = entryAssemblyService ?? throw new ArgumentNullException(nameof(entryAssemblyService));
    }

    /// <summary>
    ///     Gets the application Environment
    ///     information.
    /// </summary>
    /// <returns>
    ///     The <see cref="ApplicationEnvironmentInformation" />.
    /// </returns>
    public ApplicationEnvironmentInformation Get()
    {
        // A read that succeeds but yields null is treated like a missing entry and falls through
        // to the computed defaults.
        if (!_settingsStorage.TryGet(nameof(ApplicationEnvironmentInformation),
                out ApplicationEnvironmentInformation applicationEnvironmentInformation) ||
            applicationEnvironmentInformation == null)
        {
            // The path starts empty so that combining builds a relative path such as "Zalrorio
            // Medical\Mira", later placed under the common data folder.
            var companyFolder = string.Empty;
            var applicationInformation = _applicationSystemInformationService.Get();
            // Any branding other than the two named cases gets the default company folder. That
            // includes the branding the system information service falls back to when nothing is
            // stored.
            switch (applicationInformation.ApplicationBranding)
            {
                case ApplicationBranding.Jaltatec:
                    companyFolder = Path.Combine(companyFolder, "Jaltatec");
                    break;
                case ApplicationBranding.Zalrorio:
                    companyFolder = Path.Combine(companyFolder, "Zalrorio Medical");
                    break;
                default:
                    companyFolder = Path.Combine(companyFolder, "QUAREVEL GmbH");
                    break;
            }

            // A system not listed here, such as ApplicationSystem.None, adds no subfolder.
            // ApplicationSystem.None is what the system information service returns when nothing
            // is stored, so in that case the data folder is just the common data folder plus the
            // company folder.
            switch (applicationInformation.ApplicationSystem)
            {
                case ApplicationSystem.AccuLink:
                    companyFolder = Path.Combine(companyFolder, "AccuLink");
                    break;
                case ApplicationSystem.Feeds:
                    companyFolder = Path.Combine(companyFolder, "Feeds");
                    break;
                case ApplicationSystem.Mira:
                    companyFolder = Path.Combine(companyFolder, "Mira");
                    break;
                case ApplicationSystem.NoRa:
                    companyFolder = Path.Combine(companyFolder, "NoRa");
                    break;
                case ApplicationSystem.PathServiceTool:
                    companyFolder = Path.Combine(companyFolder, "PathServiceTool");
                    break;
                case ApplicationSystem.PathTrack:
                    companyFolder = Path.Combine(companyFolder, "PathTrack");
                    break;
                case ApplicationSystem.QLink:
                    companyFolder = Path.Combine(companyFolder, "QLINK");
                    break;
            }

            // CommonApplicationData is the machine-wide data folder shared by all users, not a
            // per-user folder.
            var programDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            // If MainModule is null, FileName is null too, and GetDirectoryName then returns null,
            // so InstallationFolder ends up null.
            var installationFolder = Path.GetDirectoryName(Process.GetCurrentProcess().MainModule?.FileName);

            // LoggedUser stays at its default in this fallback; a user appears only in a value
            // stored through Setup.
            return new ApplicationEnvironmentInformation
            {
                ProgramDataFolder = Path.Combine(programDataFolder, companyFolder),
                InstallationFolder = installationFolder
            };
        }

        // The stored value is returned as is, without checking that its folders exist.
        return applicationEnvironmentInformation;
    }
}
