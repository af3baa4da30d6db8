using QuareVel.AudiologyTestManagement.Model;
using QuareVel.Dto.PatientManagement;

namespace QuareVel.AudiologyTestManagement.Contracts.Services.AudiologyTest
{
    /// <summary>
    /// Provides audiology test information summary service.
    /// </summary>
    public interface IProvideAudiologyTestInformationSummaryService
    {
        /// <summary>
        /// Get the audiology test information summary.
        /// </summary>
        /// <param name="audiologyTestInformation">Audiology test information.</param>
        /// <param name="dtoPatientInformation">Dto patient information.</param>
        /// <returns>Audiology test information summary.</returns>
        string Get(AudiologyTestInformation audiologyTestInformation, DtoPatientInformation dtoPatientInformation);

        /// <summary>
        /// Get the audiology test information summary.
        /// </summary>
        /// <param name="audiologyTestInformationList">Audiology test information list.</param>
        /// <param name="dtoPatientInformation">Dto patient information.</param>
        /// <returns>Audiology test information summary.</returns>
        string Get(IEnumerable<AudiologyTestInformation> audiologyTestInformationList, DtoPatientInformation dtoPatientInformation);
    }
}
