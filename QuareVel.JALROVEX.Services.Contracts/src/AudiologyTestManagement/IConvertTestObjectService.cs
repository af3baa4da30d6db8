namespace QuareVel.JALROVEX.Services.Contracts.AudiologyTestManagement;

using QuareVel.JALROVEX.Model.AudiologyTestInformation;
using QuareVel.AudiologyTestManagement.Model.Enums;

/// <summary>
/// Provides an interface retrieving test type from <see cref="DeviceEarCode"/>.
/// </summary>
public interface IConvertTestObjectService
{
    /// <summary>
    /// Gets a <see cref="TestObject"/> from the given <paramref name="ear"/>.
    /// </summary>
    /// <param name="ear">The device ear code.</param>
    TestObject Convert(DeviceEarCode? ear);
}
