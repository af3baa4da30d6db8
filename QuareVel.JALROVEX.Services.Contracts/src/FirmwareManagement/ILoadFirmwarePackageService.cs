namespace QuareVel.JALROVEX.Services.Contracts.FirmwareManagement;

using QuareVel.JALROVEX.Model.Firmwares;

/// <summary>
/// Provides an interface to load a firmware package from a given file.
/// </summary>
public interface ILoadFirmwarePackageService
{
    /// <summary>
    /// Loads the firmware package from a <paramref name="firmwarePackageFilename"/>.
    /// </summary>
    /// <param name="firmwarePackageFilename">The file name of the firmware package.</param>
    /// <param name="loadInformationOnly">Specify whether the firmware package should be loaded with image content or information only.</param>
    FirmwarePackage? Load(string firmwarePackageFilename, bool loadInformationOnly);

    /// <summary>
    /// Loads the firmware package asynchronous from a <paramref name="firmwarePackageFilename"/>.
    /// </summary>
    /// <param name="firmwarePackageFilename">The file name of the firmware package.</param>
    /// <param name="loadInformationOnly">Specify whether the firmware package should be loaded with image content or information only.</param>
    /// <param name="cancellationToken">The token used to await a potential canceling. </param>
    Task<FirmwarePackage?> LoadAsync(string firmwarePackageFilename, bool loadInformationOnly, CancellationToken cancellationToken);
}
