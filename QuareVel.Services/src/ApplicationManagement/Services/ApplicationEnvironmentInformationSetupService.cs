namespace QuareVel.ApplicationManagement.Services;

using System;
using System.Diagnostics;
using System.IO;
using Assembly.Contracts.Services;
using Contracts.Services;
using Model;
using Settings.Contracts.Services;
using UserManagement.Contracts.Model;

/// <summary>
///    The application environment information setup service uses the Settings API to save application environment information.
/// </summary>
internal class ApplicationEnvironmentInformationSetupService : ISetupApplicationEnvironmentInformationService
{
    /// <summary>
    ///     The entry assembly service.
    /// </summary>
    private readonly IProvideEntryAssemblyService _entryAssemblyService;

    /// <summary>
    ///    The internal settings storage.
    /// </summary>
    private readonly IProvideSettingsStorage _internalSettingsStorage;

    /// <summary>
    ///     Initializes a new instance of the <see cref="ApplicationEnvironmentInformationSetupService" />
    ///     class.
    /// </summary>
    /// <param name="entryAssemblyService">
    ///     The entry assembly service can provide
    ///     the assembly entry point.
    /// </param>
    /// <param name="internalSettingsStorage">
    ///     The internal settings storage is used to save and load the information
    ///     securely.
    /// </param>
    public ApplicationEnvironmentInformationSetupService(
        IProvideEntryAssemblyService entryAssemblyService,
        IProvideSettingsStorage internalSettingsStorage)
    {
        _entryAssemblyService = entryAssemblyService ?? throw new ArgumentNullException(nameof(entryAssemblyService));
        _internalSettingsStorage = internalSettingsStorage ??
                                   throw new ArgumentNullException(nameof(internalSettingsStorage));
    }

    /// <summary>
    ///     The setup
    /// </summary>
    /// <param name="programDataFolder">
    /// The program data folder.
    /// </param>
    /// <param name="installationFolder">
    /// The installation folder.
    /// </param>
    /// <param name="loggedUser">
    /// The logged user.
    /// </param>
    /// <returns>
    /// The <see cref="bool"/>.
    /// </returns>
    public bool Setup(string programDataFolder, string installationFolder, IUser loggedUser)
    {
        // The user is stored along with the folders, so the settings entry is replaced as a whole
        // on every setup.
        var applicationEnvironmentInformationToStore = new ApplicationEnvironmentInformation
        {
            ProgramDataFolder = programDataFolder,
            InstallationFolder = installationFolder,
            LoggedUser = loggedUser
        };

        // An empty or whitespace installation folder is replaced with the folder of the running
        // executable; the program data folder is kept as given, even when empty.
        if (string.IsNullOrWhiteSpace(applicationEnvironmentInformationToStore.InstallationFolder))
        {
            applicationEnvironmentInformationToStore.InstallationFolder =
                Path.GetDirectoryName(Process.GetCurrentProcess().MainModule?.FileName);
        }

        // The key matches the one read by ApplicationEnvironmentInformationService, so renaming
        // the type changes both sides.
        return _internalSettingsStorage.TryStore(nameof(ApplicationEnvironmentInformation),
            applicationEnvironmentInformationToStore);
    }
}
