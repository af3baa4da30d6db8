/*
 * Defines how to aggregate screening results per TestType for many patients, either picking the
 * best result or the last one. Each aggregation returns DtoOverallAudiologyTestTypeResult items
 * and comes as a synchronous and an asynchronous pair. It mirrors the combined-result evaluator
 * but filters by test type rather than by test sequence type.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.Dto.PatientManagement;

namespace QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.PatientScreeningInformation
{
    /// <summary>
    /// Evaluates the best or last screening result per test type of patients.
    /// </summary>
    public interface IEvaluateScreeningOverallResultDataAccessService
    {
        /// <summary>
        /// The results are limited to the given test types, and the best-result option shapes the
        /// aggregation.
        /// </summary>
        IEnumerable<DtoOverallAudiologyTestTypeResult> EvaluateBestResult(IEnumerable<Guid> patientIds, IEnumerable<TestType> testTypes, BestAudiologyTestResultAggregationOption bestAudiologyTestResultAggregationOption);
        Task<IEnumerable<DtoOverallAudiologyTestTypeResult>> EvaluateBestResultAsync(IEnumerable<Guid> patientIds, IEnumerable<TestType> testTypes, BestAudiologyTestResultAggregationOption bestAudiologyTestResultAggregationOption, CancellationToken cancellationToken);

        /// <summary>
        /// This form uses the last-result option type, which differs from the one
        /// EvaluateBestResult takes.
        /// </summary>
        IEnumerable<DtoOverallAudiologyTestTypeResult> EvaluateLastResult(IEnumerable<Guid> patientIds, IEnumerable<TestType> testTypes, LastAudiologyTestResultAggregationOption lastAudiologyTestResultAggregationOption);
        Task<IEnumerable<DtoOverallAudiologyTestTypeResult>> EvaluateLastResultAsync(IEnumerable<Guid> patientIds, IEnumerable<TestType> testTypes, LastAudiologyTestResultAggregationOption lastAudiologyTestResultAggregationOption, CancellationToken cancellationToken);
    }
}
