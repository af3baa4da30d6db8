using QuareVel.Dto;

namespace QuareVel.AudiologyTestManagement.Contracts.Services.AudiologyTest
{
    /// <summary>
    /// Defines load missing audiology test identifiers service.
    /// </summary>
    public interface ILoadMissingAudiologyTestIdsService
    {
        /// <summary>
        /// Get missing audiology test IDs from the provided lookup list.
        /// </summary>
        /// <param name="audiologyTestIds">The audiology test IDs to look up.</param>
        /// <returns>A dto business result values containing the missing audiology test IDs.</returns>
        DtoBusinessResultValues<Guid> GetMissingAudiologyTestIds(IEnumerable<Guid> audiologyTestIds);

        /// <summary>
        /// Get missing audiology test IDs from the provided lookup list.
        /// </summary>
        /// <param name="audiologyTestIds">The audiology test IDs to look up.</param>
        /// <returns>A dto business result values containing the missing audiology test IDs.</returns>
        Task<DtoBusinessResultValues<Guid>> GetMissingAudiologyTestIdsAsync(IEnumerable<Guid> audiologyTestIds,
                                                                            CancellationToken cancellationToken);
    }
}
