/*
 * Defines how to evaluate the overall predefined comment state for a set of patients in one call,
 * returning DtoOverallPatientCommentState results either synchronously or asynchronously.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.Dto.PatientManagement;

namespace QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.PatientComment
{
    /// <summary>
    /// Evaluates the overall predefined comment state of patients.
    /// </summary>
    public interface IEvaluateOverallPatientPredefinedCommentStateDataAccessService
    {
        /// <summary>
        /// Takes several patient ids at once, so callers can evaluate many patients without one
        /// call per patient.
        /// </summary>
        IEnumerable<DtoOverallPatientCommentState> Evaluate(IEnumerable<Guid> patientIds);
        Task<IEnumerable<DtoOverallPatientCommentState>> EvaluateAsync(IEnumerable<Guid> patientIds, CancellationToken cancellationToken);
    }
}
