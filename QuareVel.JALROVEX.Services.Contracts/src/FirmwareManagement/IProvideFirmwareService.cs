namespace QuareVel.JALROVEX.Services.Contracts.FirmwareManagement;

using QuareVel.JALROVEX.Model.Firmwares;

/// <summary>
/// Provides an interface to get available firmwares.
/// </summary>
public interface IProvideFirmwareService
{
    /// <summary>
    /// Gets the list of firmware packages.
    /// </summary>
    /// <param name="loadInformationOnly">Specify whether the firmware packages should be loaded with image content or information only.</param>
    IEnumerable<FirmwarePackage> Get(bool loadInformationOnly);

    /// <summary>
    /// Gets the list of firmware packages asynchronous.
    /// </summary>
    /// <param name="loadInformationOnly">Specify whether the firmware packages should be loaded with image content or information only.</param>
    /// <param name="cancellationToken">The token used to await a potential canceling. </param>
    Task<IEnumerable<FirmwarePackage>> GetAsync(bool loadInformationOnly, CancellationToken cancellationToken);
}
