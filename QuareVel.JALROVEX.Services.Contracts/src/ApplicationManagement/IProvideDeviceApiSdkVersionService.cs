namespace QuareVel.JALROVEX.Services.Contracts.ApplicationManagement;

/// <summary>
/// Gets the service to provide the device API SDK version.
/// </summary>
public interface IProvideDeviceApiSdkVersionService
{
    /// <summary>
    /// Gets the device API SDK version.
    /// </summary>
    string GetSdkVersion();
}
