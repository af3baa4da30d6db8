/*
 * Contract that asynchronously produces a user test statistic for the given user account ids, an
 * optional date range and a set of test types.
 */
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.Dto.Statistics;

namespace QuareVel.Statistics;

public interface IProvideUserStatisticsService
{
    public Task<DtoUserTestStatistic> GetStatisticAsync(IEnumerable<Guid> userAccountIds, 
        DateTime? startDate, 
        DateTime? endDate, 
        IEnumerable<TestType> testTypes, 
        CancellationToken cancellationToken);
}
