namespace QuareVel.JALROVEX.Services.Contracts.DeviceManagement;

using QuareVel.JALROVEX.Model.DeviceManagement;

/// <summary>
/// Gets a service providing asag device summary text.
/// </summary>
public interface IProvideAsagDeviceSummaryService
{
    /// <summary>
    /// Gets an asag device summary text.
    /// </summary>
    /// <param name="asagDevice">The device information.</param>
    string Get(AsagDevice asagDevice);
}
