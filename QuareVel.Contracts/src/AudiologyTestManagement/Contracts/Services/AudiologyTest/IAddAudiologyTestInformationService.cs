using QuareVel.AudiologyTestManagement.Model;
using QuareVel.Dto;

namespace QuareVel.AudiologyTestManagement.Contracts.Services.AudiologyTest
{
    /// <summary>
    /// Add audiology test information service.
    /// </summary>
    public interface IAddAudiologyTestInformationService
    {
        /// <summary>
        /// Add audiology test information.
        /// </summary>
        /// <param name="audiologyTestInformation">Audiology test information.</param>
        /// <returns>Result date transfer object.</returns>
        DtoBusinessEntity Add(AudiologyTestInformation audiologyTestInformation);

        /// <summary>
        /// Asynchronous form of Add; returns the same result object and honours cancellation.
        /// </summary>
        Task<DtoBusinessEntity> AddAsync(AudiologyTestInformation audiologyTestInformation, CancellationToken cancellationToken);
    }
}
