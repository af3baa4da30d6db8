/*
 * Maps a device ear code to the model's test object, folding the retry variants into their base
 * ear, so LeftEarRetry counts as LeftEar.
 */
using QuareVel.AudiologyTestManagement.Contracts.Services;
using QuareVel.AudiologyTestManagement.Model;

namespace QuareVel.AudiologyTestManagement.Services
{
    public class TestDetailObjectConverterService : IConvertTestDetailTestObjectService
    {
        public TestObject Convert(DeviceEarCode testDetailTestObjectCode)
        {
            switch (testDetailTestObjectCode)
            {
                case DeviceEarCode.LeftEar:
                case DeviceEarCode.LeftEarRetry:
                    return TestObject.LeftEar;
                case DeviceEarCode.OtoscopeOrRightEar:
                case DeviceEarCode.RightEar:
                    return TestObject.RightEar;
                case DeviceEarCode.BinauralEars:
                case DeviceEarCode.BinauralEarsRetry:
                case DeviceEarCode.BinauralRetry:
                    return TestObject.BinauralEars;
                // Any code not listed maps to None. In the creation service, None leaves both ear
                // results empty.
                default:
                    return TestObject.None;
            }
        }
    }
}
