/*
 * Classifies audiology test information through four boolean checks.
 */
namespace QuareVel.DataExchange.BavariaSolronor.Contracts.Services.Tests
{
    using global::QuareVel.AudiologyTestManagement.Model;

    internal interface IEvaluateIsBavariaSolronorScreeningTestService
    {
        /// <summary>
        /// This is the general screening check; the three checks below each test for one specific
        /// kind: ABR, TEOAE or DPOAE.
        /// </summary>
        bool IsScreeningTest(AudiologyTestInformation audiologyTestInformation);
        bool IsAbrScreeningTest(AudiologyTestInformation audiologyTestInformation);
        bool IsTeoaeScreeningTest(AudiologyTestInformation audiologyTestInformation);
        bool IsDpoaeScreeningTest(AudiologyTestInformation audiologyTestInformation);
    }
}
