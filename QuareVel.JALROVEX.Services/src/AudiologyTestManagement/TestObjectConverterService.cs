using System;
using QuareVel.JALROVEX.Model.AudiologyTestInformation;
using QuareVel.JALROVEX.Services.Contracts.AudiologyTestManagement;
using QuareVel.AudiologyTestManagement.Model.Enums;

namespace QuareVel.JALROVEX.Services.AudiologyTestManagement;

/// <summary>
/// Maps device ear codes to test objects. A null code or any unlisted code gives None.
/// </summary>
internal class TestObjectConverterService : IConvertTestObjectService
{
    /// <summary>
    /// The left loudspeaker counts as left and the right loudspeaker as right; every both-sides
    /// code collapses to BothEars.
    /// </summary>
    public TestObject Convert(DeviceEarCode? ear) =>
        ear switch
        {
            DeviceEarCode.LeftEar or DeviceEarCode.LeftLoudspeaker => TestObject.LeftEar,

            DeviceEarCode.RightEar or DeviceEarCode.RightLoudspeaker => TestObject.RightEar,

            DeviceEarCode.BothEars or DeviceEarCode.BothLoudspeakers
                or DeviceEarCode.BothEarsObsolete => TestObject.BothEars,

            _ => TestObject.None
        };
}
