using System;
using QuareVel.JALROVEX.Model.AudiologyTestInformation;
using QuareVel.JALROVEX.Services.Contracts.AudiologyTestManagement;
using QuareVel.AudiologyTestManagement.Model.Enums;

namespace QuareVel.JALROVEX.Services.AudiologyTestManagement;

/// <summary>
/// Maps device ear codes to test objects. A null code or any unlisted code gives Unknown.
/// </summary>
internal class TestObjectConverterService : IConvertTestObjectService
{
    /// <summary>
    /// The primary ear counts as left and the secondary ear as right; both binaural variants
    /// collapse to BinauralEars.
    /// </summary>
    public TestObject Convert(DeviceEarCode? ear) =>
        ear switch
        {
            DeviceEarCode.LeftEar or DeviceEarCode.PrimaryEar => TestObject.LeftEar,

            DeviceEarCode.RightEar or DeviceEarCode.SecondaryEar => TestObject.RightEar,

            DeviceEarCode.BinauralEarRight or DeviceEarCode.BinauralEarLeft
                or DeviceEarCode.Both => TestObject.BinauralEars,

            _ => TestObject.Unknown
        };
}
