namespace QuareVel.JALROVEX.Services.Contracts.AudiologyTestManagement.Assr;

using QuareVel.JALROVEX.Model.AudiologyTestInformation.Assr;

/// <summary>
/// Gets an interface providing a service to provide a <see cref="AssrSetting"/>.
/// </summary>
public interface IProvideAssrTestSettingService
{
    /// <summary>
    /// Gets an <see cref="AssrSetting"/>.
    /// </summary>
    /// <param name="assrSettings">The serialized <see cref="AssrSetting"/>.</param>
    /// <param name="firmwareVersion">The firmware version.</param>
    AssrSetting GetAssrSetting(byte[] assrSettings, int? firmwareVersion);
}
