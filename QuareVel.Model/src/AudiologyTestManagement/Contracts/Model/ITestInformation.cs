using System;
using QuareVel.AudiologyTestManagement.Model;

namespace QuareVel.AudiologyTestManagement.Contracts.Model
{
    /// <summary>
    /// The detail record of one audiology test: its kind, the tested ear, its duration and its
    /// binaural partner.
    /// </summary>
    public interface ITestInformation
    {
        Guid DetailTestTypeSignature { get; }

        DeviceEarCode? Ear { get; }

        DateTime? TestTimeStamp { get; }

        string TestName { get; }

        QuareVel.AudiologyTestManagement.Model.Enums.TestType TestType { get; }

        /// <summary>Length of the test in milliseconds; null when not recorded.</summary>
        int? Duration { get; }

        /// <summary>The partner test of a binaural test; null for a test of one ear.</summary>
        Guid? BinauralTestInformationId { get; }
    }
}
