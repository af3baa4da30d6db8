/*
 * Contract that builds per-user test statistics for the given user accounts, an optional date
 * range and test types; it has only an awaitable method.
 */
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.Dto.Statistics;

namespace QuareVel.DataAccessLayer.Contracts.Statistics
{
    /// <summary>
    /// Provides the test result statistic of users.
    /// </summary>
    public interface IProvideUserStatisticDataAccessService
    {
        Task<IEnumerable<DtoSingleUserTestStatistic>> GetStatisticAsync(IEnumerable<Guid> userAccountIds, DateTime? startDate, DateTime? endDate, IEnumerable<TestType> testTypes, CancellationToken cancellationToken);
    }
}
