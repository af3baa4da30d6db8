/*
 * Defines how to aggregate combined test sequence results for many patients, either picking the
 * best result or the last one. The choice is restricted to the given TestSequenceType values and
 * tuned by an aggregation option. Each aggregation comes as a synchronous and an asynchronous pair
 * that returns DtoCombinedAudiologyTestResult items.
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
    /// Evaluates the best or last combined test sequence result of patients.
    /// </summary>
    public interface IEvaluateCombinedScreeningOverallResultDataAccessService
    {
        /// <summary>
        /// The best-result evaluation takes a BestAudiologyTestResultAggregationOption to control
        /// how results are combined.
        /// </summary>
        IEnumerable<DtoCombinedAudiologyTestResult> EvaluateBestResult(IEnumerable<Guid> patientIds, IEnumerable<TestSequenceType> testSequenceTypes, BestAudiologyTestResultAggregationOption bestAudiologyTestResultAggregationOption);
        Task<IEnumerable<DtoCombinedAudiologyTestResult>> EvaluateBestResultAsync(IEnumerable<Guid> patientIds, IEnumerable<TestSequenceType> testSequenceTypes, BestAudiologyTestResultAggregationOption bestAudiologyTestResultAggregationOption, CancellationToken cancellationToken);

        /// <summary>
        /// The last-result evaluation takes a LastAudiologyTestResultAggregationOption instead, so
        /// the two evaluations cannot share an option value.
        /// </summary>
        IEnumerable<DtoCombinedAudiologyTestResult> EvaluateLastResult(IEnumerable<Guid> patientIds, IEnumerable<TestSequenceType> testSequenceTypes, LastAudiologyTestResultAggregationOption lastAudiologyTestResultAggregationOption);
        Task<IEnumerable<DtoCombinedAudiologyTestResult>> EvaluateLastResultAsync(IEnumerable<Guid> patientIds, IEnumerable<TestSequenceType> testSequenceTypes, LastAudiologyTestResultAggregationOption lastAudiologyTestResultAggregationOption, CancellationToken cancellationToken);
    }
}
