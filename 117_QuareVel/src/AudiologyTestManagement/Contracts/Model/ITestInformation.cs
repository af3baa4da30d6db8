using System;
using QuareVel.AudiologyTestManagement.Model;

namespace QuareVel.AudiologyTestManagement.Contracts.Model
{
    /// <summary>
    /// The detail record of one audiology test: its kind and the tested ear.
    /// </summary>
    public interface ITestInformation
    {
        Guid DetailTestTypeSignature { get; }

        DeviceEarCode? Ear { get; }

        DateTime? TestTimeStamp { get; }

        string TestName { get; }
    }
}
