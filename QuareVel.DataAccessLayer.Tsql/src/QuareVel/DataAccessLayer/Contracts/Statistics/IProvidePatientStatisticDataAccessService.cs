/*
 * Contract that builds a patient screening result statistic for the chosen test types within an
 * optional date-of-birth range.
 */
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.Dto.Statistics;
using QuareVel.Statistics;

namespace QuareVel.DataAccessLayer.Contracts.Statistics
{
    /// <summary>
    /// Provides the screening result statistic of patients.
    /// </summary>
    public interface IProvidePatientStatisticDataAccessService
    {
        /// <summary>
        /// Either date-of-birth bound may be null; the MissingDoBRuleType value is passed along
        /// with them.
        /// </summary>
        DtoPatientStatistic GetStatistic(IEnumerable<TestType> testTypes, DateTime? dobStartDate, DateTime? dobEndDate, MissingDoBRuleType statisticDoBRule);
        Task<DtoPatientStatistic> GetStatisticAsync(IEnumerable<TestType> testTypes, DateTime? dobStartDate, DateTime? dobEndDate, MissingDoBRuleType statisticDoBRule, CancellationToken cancellationToken);
    }
}
