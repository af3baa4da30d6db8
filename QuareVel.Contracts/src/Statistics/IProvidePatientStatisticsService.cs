/*
 * Contract that asynchronously produces a patient statistic for an optional date range, a
 * MissingDoBRuleType rule and a set of test types.
 */
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.Dto.Statistics;

namespace QuareVel.Statistics;

public interface IProvidePatientStatisticsService
{
    public Task<DtoPatientStatistic> GetStatisticAsync(DateTime? startDate, 
        DateTime? endDate, 
        MissingDoBRuleType statisticDoBRule, 
        IEnumerable<TestType> testTypes, 
        CancellationToken cancellationToken);
}
