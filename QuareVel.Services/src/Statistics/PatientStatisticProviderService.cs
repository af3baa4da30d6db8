/*
 * Builds a patient statistics record for an optional date range, a missing date-of-birth rule and
 * a set of test types. It opens the patient-and-tests data store and leaves the query to the
 * patient statistic data access service. It then stamps the result with the request parameters,
 * the creation time and an inclusive day count. If the data access returns null, an empty record
 * is created in its place, so a successful call hands back a filled-in DTO. Any failure rolls back
 * the store, is logged and is rethrown.
 */
using System;
using System.Collections.Generic;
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

internal class PatientStatisticProviderService : IProvidePatientStatisticsService
{
    private readonly ILogger _logger;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    private readonly IProvidePatientStatisticDataAccessService _patientStatisticProviderService;
    private readonly IProvideDateTimeInformation _dataTimeProviderService;

    #region Constructors

    /// <summary>
    /// The log factory is only used to create the named logger, so it is checked separately and not
    /// kept; every other dependency is stored and must be non-null.
    /// </summary>
    public PatientStatisticProviderService(ILogFactoryService logFactoryService,
        IProvideDataStoreFactoryService dataStoreFactoryService, IProvidePatientStatisticDataAccessService patientStatisticProviderService, IProvideDateTimeInformation dataTimeProviderService)
    {
        if (logFactoryService is null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _patientStatisticProviderService = patientStatisticProviderService
                                          ?? throw new ArgumentNullException(nameof(patientStatisticProviderService));
        _dataTimeProviderService = dataTimeProviderService ?? throw new ArgumentNullException(nameof(dataTimeProviderService));
        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    #endregion Constructors

    #region IProvidePatientStatisticsService
    public async Task<DtoPatientStatistic?> GetStatisticAsync(DateTime? startDate, DateTime? endDate, MissingDoBRuleType statisticDoBRule,
        IEnumerable<TestType> testTypes, CancellationToken cancellationToken)
    {
        if (testTypes is null)
        {
            throw new ArgumentNullException(nameof(testTypes));
        }

        // The store is fetched before the try block, so the catch can roll back on this same
        // instance.
        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);
        try
        {
            databaseStoreService.Start() ;
            var dtoStatistic = await _patientStatisticProviderService.GetStatisticAsync(testTypes, startDate, endDate, statisticDoBRule, cancellationToken);
            // Commit follows the query directly; the property assignments below touch only the
            // in-memory DTO, so a failure after this point would still reach Rollback in the
            // catch.
            databaseStoreService.Commit();
            if (dtoStatistic is null)
            {
                dtoStatistic = new DtoPatientStatistic();
            }

            dtoStatistic.StartDate = startDate;
            dtoStatistic.EndDate = endDate;
            dtoStatistic.Created = _dataTimeProviderService.Now;
            dtoStatistic.MissingDoBRule = statisticDoBRule;
            // The span is truncated to whole days, then incremented to include both end days. For
            // example, an end exactly two days after the start gives 2.0, cast to 2, plus 1 gives
            // 3. An end 1.5 days after the start gives 1 + 1 = 2. If either date is missing, the
            // count is 0.
            dtoStatistic.TotalDays = (endDate.HasValue && startDate.HasValue) ? ((int)endDate.Value.Subtract(startDate.Value).TotalDays + 1) : 0;

            return dtoStatistic;
        }
        catch (Exception exception)
        {
            databaseStoreService.Rollback();
            _logger.Error(exception, "Failure while creating patient statistics (async).");
            throw;
        }
    }
    #endregion IProvidePatientStatisticsService
}
