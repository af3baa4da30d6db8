namespace QuareVel.ApplicationManagement.Services;

using Contracts.Services;
using Model;
using Settings.Contracts.Services;
using System;

/// <summary>
///   The application system information service.
/// </summary>
internal class ApplicationSystemInformationService : IApplicationSystemInformationService
{
    /// <summary>
    ///     The settings storage.
    /// </summary>
    private readonly IProvideSettingsStorage _settingsStorage;

    /// <summary>
    ///     Initializes a new instance of the
    ///     <see cref="ApplicationSystemInformationService" />
    ///     class.
    /// </summary>
    /// <param name="settingsStorage">
    ///     The settings Storage.
    /// </param>
    public ApplicationSystemInformationService(
        IProvideSettingsStorage settingsStorage)
    {
        _settingsStorage = settingsStorage ?? throw new ArgumentNullException(nameof(settingsStorage));
    }

    /// <summary>
    ///     Gets the application system
    ///     information.
    /// </summary>
    /// <returns>
    ///     The <see cref="ApplicationInformation" />.
    /// </returns>
    public ApplicationInformation Get()
    {
        // These defaults apply whenever nothing has been stored, such as before setup runs.
        var applicationInformation = new ApplicationInformation
        {
            ApplicationBranding = ApplicationBranding.QuareVel,
            ApplicationSystem = ApplicationSystem.None,
            SoftwareRelease = SoftwareRelease.Development
        };
        // The stored object itself is returned, so changes made by callers to it reach storage
        // only if the storage hands out shared instances.
        if (_settingsStorage.TryGet(typeof(ApplicationInformation).Name,
                out ApplicationInformation loadedApplicationInformation) &&
            loadedApplicationInformation != null)
        {
            applicationInformation = loadedApplicationInformation;
        }

        return applicationInformation;
    }
}
