/*
 * Produces per-user test result counts and percentages for a set of user accounts, an optional
 * date range and a set of test types. A result DTO carrying the range, an inclusive day count and
 * the creation time is built first. It is returned as is when no user ids are given. Otherwise the
 * user statistic data access service fills its Statistics inside a data store transaction, and
 * each entry then gets left-plus-right ear totals and rounded percentages derived here. Failures
 * roll back the store, are logged and are rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.DataAccessLayer.Contracts.Statistics;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Dto.Statistics;
using QuareVel.Logger.Contracts;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.Statistics;

internal class UserStatisticProviderService : IProvideUserStatisticsService
{
    private readonly ILogger _logger;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    private readonly IProvideUserStatisticDataAccessService _loadUserStatisticDataAccessService;
    private readonly IProvideDateTimeInformation _dateTimeInformationService;

    #region Constructors

    public UserStatisticProviderService(ILogFactoryService logFactoryService,
        IProvideDataStoreFactoryService dataStoreFactoryService, IProvideUserStatisticDataAccessService loadUserStatisticDataAccessService,
        IProvideDateTimeInformation dateTimeInformationService)
    {
        if (logFactoryService is null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _loadUserStatisticDataAccessService = loadUserStatisticDataAccessService ?? throw new ArgumentNullException(nameof(loadUserStatisticDataAccessService));
        _dateTimeInformationService = dateTimeInformationService ?? throw new ArgumentNullException(nameof(dateTimeInformationService));
        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    #endregion Constructors

    #region IProvideUserStatisticsService
    /// <summary>
    /// Both collections are required; an empty userAccountIds is allowed and yields the header-only
    /// DTO.
    /// </summary>
    public async Task<DtoUserTestStatistic?> GetStatisticAsync(IEnumerable<Guid> userAccountIds, DateTime? startDate, DateTime? endDate, IEnumerable<TestType> testTypes,
        CancellationToken cancellationToken)
    {
        if (userAccountIds is null)
        {
            throw new ArgumentNullException(nameof(userAccountIds));
        }

        if (testTypes is null)
        {
            throw new ArgumentNullException(nameof(testTypes));
        }

        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);
        try
        {
            databaseStoreService.Start() ;

            // The DTO is filled before the query so the early return below still carries the
            // dates, the day count (the same truncate-and-add-one rule, e.g. two days apart gives
            // 3) and Created.
            var dtoUserStatistic = new DtoUserTestStatistic()
            {
                StartDate = startDate,
                EndDate = endDate,
                TotalDays = (endDate.HasValue && startDate.HasValue) ? ((int)endDate.Value.Subtract(startDate.Value).TotalDays + 1) : 0,
                Created = _dateTimeInformationService.Now
            };

            // Reuses the input when it already is an array; otherwise it is enumerated once into
            // an array that is used both for the emptiness check and for the query.
            var userAccountIdArray = userAccountIds as Guid[] ?? userAccountIds.ToArray();
            // With no ids, the method returns before the data access call, so Statistics keeps
            // whatever value the DTO constructor gives it.
            if (!userAccountIdArray.Any())
            {
                return dtoUserStatistic;
            }

            dtoUserStatistic.Statistics = await _loadUserStatisticDataAccessService.GetStatisticAsync(userAccountIdArray, startDate, endDate, testTypes, cancellationToken);
            databaseStoreService.Commit();

            // Calculate percentages
            var statistics = dtoUserStatistic.Statistics?.ToList();
            // The ToList copy means the entries, not the list, are updated; because entries are
            // modified in place, the changes show through dtoUserStatistic.Statistics.
            if (statistics is not null && statistics.Any())
            {
                foreach (var singleUserStatistics in statistics)
                {
                    // Null entries are skipped and left in the collection unchanged.
                    if (singleUserStatistics is null)
                    {
                        continue;
                    }

                    // The combined counts are always recomputed from the per-ear counts,
                    // overwriting any values the data access returned for them.
                    singleUserStatistics.ResultsPass = singleUserStatistics.ResultsRightEarPass + singleUserStatistics.ResultsLeftEarPass;
                    singleUserStatistics.ResultsRefer = singleUserStatistics.ResultsRightEarRefer + singleUserStatistics.ResultsLeftEarRefer;
                    singleUserStatistics.ResultsIncomplete = singleUserStatistics.ResultsRightEarIncomplete + singleUserStatistics.ResultsLeftEarIncomplete;
                    var sum = singleUserStatistics.ResultsPass + singleUserStatistics.ResultsRefer + singleUserStatistics.ResultsIncomplete;
                    // A zero total would divide by zero, so in that case all three percentages are
                    // set to 0 instead.
                    if (sum > 0)
                    {
                        // Each share is rounded separately with Math.Round's default to-even
                        // midpoint rule. For example, pass 3, refer 1 and incomplete 2 give a sum
                        // of 6 and percentages 50, 17 and 33. With 1, 1 and 1, the result is 33
                        // each, so the three need not add up to 100. A share of exactly 12.5
                        // rounds to 12.
                        singleUserStatistics.PercentagePass = singleUserStatistics.ResultsPass > 0 ? (int)Math.Round((double)singleUserStatistics.ResultsPass / sum * 100) : 0;
                        singleUserStatistics.PercentageRefer = singleUserStatistics.ResultsRefer > 0 ? (int)Math.Round((double)singleUserStatistics.ResultsRefer / sum * 100) : 0;
                        singleUserStatistics.PercentageIncomplete = singleUserStatistics.ResultsIncomplete > 0 ? (int)Math.Round((double)singleUserStatistics.ResultsIncomplete / sum * 100) : 0;
                    }
                    else
                    {
                        singleUserStatistics.PercentagePass = 0;
                        singleUserStatistics.PercentageRefer = 0;
                        singleUserStatistics.PercentageIncomplete = 0;
                    }
                }
            }

            return dtoUserStatistic;
        }
        catch (Exception exception)
        {
            databaseStoreService.Rollback();
            _logger.Error(exception, "Failure while createing user statistics.");
            throw;
        }
    }

    #endregion IProvideUserStatisticsService
}
