/*
 * Declares evaluating screening information for a set of patient ids, limited to the given test
 * types and test sequence types. Both the blocking and the cancellable form return a
 * DtoBusinessEntity.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.Dto;

namespace QuareVel.PatientManagement.Contracts.Services;

public interface IEvaluatePatientScreeningInformationService
{
    DtoBusinessEntity Evaluate(IEnumerable<Guid> patientIds, IEnumerable<TestType> testTypes, IEnumerable<TestSequenceType> testSequenceTypes);
    Task<DtoBusinessEntity> EvaluateAsync(IEnumerable<Guid> patientIds, IEnumerable<TestType> testTypes, IEnumerable<TestSequenceType> testSequenceTypes, CancellationToken cancellationToken);
}
