/*
 * Lets callers read and set a test's left-ear and right-ear results without knowing the concrete
 * record; either result may be null.
 */
using QuareVel.Algo3I.Contracts.Model;

namespace QuareVel.Algo3I.Contracts.Services;

public interface ISupportBinauralTestResultTestInformation
{
    Algo3ITestDetailResult? LeftEarTestResult { get; set; }

    Algo3ITestDetailResult? RightEarTestResult { get; set; }
}
