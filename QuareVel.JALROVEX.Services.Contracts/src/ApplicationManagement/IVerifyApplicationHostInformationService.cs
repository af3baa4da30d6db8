namespace QuareVel.JALROVEX.Services.Contracts.ApplicationManagement;

using QuareVel.JALROVEX.Model.DeviceManagement;

/// <summary>
/// Gets an implementation of a service allowing to verify whether the device is matching the local application host computer.
/// </summary>
public interface IVerifyApplicationHostInformationService
{
    /// <summary>
    /// Verifies whether the given device contains ensure-proper-operation data matching the local application host computer.
    /// </summary>
    /// <param name="asagDevice">The device containing ensure-proper-operation information.</param>
    (ApplicationHostVerificationResult Result, IEnumerable<string> Issues) IsSameInstallationAsLocal(AsagDevice asagDevice);
}
