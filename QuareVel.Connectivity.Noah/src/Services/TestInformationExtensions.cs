using System;
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.FlashDataManagement.Model;

namespace QuareVel.Connectivity.Noah.Services
{
    /// <summary>
    /// The record id and record identifier that the Noah services read from a test: the test
    /// classes of the model (<see cref="TestInformationBase"/>) hold them, the contract does not.
    /// </summary>
    internal static class TestInformationExtensions
    {
        extension(ITestInformation testInformation)
        {
            public Guid Id => ((TestInformationBase)testInformation).Id;

            public FlashDataRecordIdentifiers TestTypeCode => ((TestInformationBase)testInformation).TestTypeCode;
        }
    }
}
