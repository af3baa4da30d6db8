using QuareVel.Dto;

namespace QuareVel.AudiologyTestManagement.Contracts.Services.AudiologyTest
{
    /// <summary>
    /// Defines the load 'is any audiology test available' service.
    /// </summary>
    public interface IVerifyIsAnyAudiologyTestAvailableService
    {
        /// <summary>
        /// Check if any audiology test available or not.
        /// </summary>
        /// <returns>A dto business result values containing the any audiology test available or not flag.</returns>
        DtoBusinessResultEntity<bool> IsAnyAudiologyTestAvailable();

        /// <summary>
        /// Check if any audiology test available or not.
        /// </summary>
        /// <returns>A dto business result values containing the any audiology test available or not flag.</returns>
        Task<DtoBusinessResultEntity<bool>> IsAnyAudiologyTestAvailableAsync(CancellationToken cancellationToken);
    }
}
