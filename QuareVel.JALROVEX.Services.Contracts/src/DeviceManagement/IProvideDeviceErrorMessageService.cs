namespace QuareVel.JALROVEX.Services.Contracts.DeviceManagement;

using QuareVel.JALROVEX.Model;

/// <summary>
/// Gets a service providing the error messages of the <see cref="DeviceErrorCode">device error codes</see>.
/// </summary>
public interface IProvideDeviceErrorMessageService
{
    /// <summary>
    /// Gets the error message for the given <paramref name="deviceErrorCode"/>.
    /// </summary>
    /// <param name="deviceErrorCode">The device error code to receive the error message for.</param>
    string Get(DeviceErrorCode deviceErrorCode);
}
