/*
 * Declares building a report logo installation package as bytes from a logo file name and the
 * image bytes.
 */
using System.ComponentModel;

namespace QuareVel.JALROVEX.DockServices.Contracts.Services.DockingStationManagement;

public interface ICreateDockingStationReportLogoInstallationPackageService
{
    Task<byte[]> CreateAsync([Localizable(false)] string reportLogoFileName, byte[] reportLogoImage, CancellationToken cancellationToken);
}
