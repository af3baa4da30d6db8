/*
 * Declares loading DtoPatientInformation records for a sequence of patient Guids, returned in
 * DtoBusinessResultEntities, in blocking and cancellable task forms.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.Dto;
using QuareVel.Dto.PatientManagement;

namespace QuareVel.PatientManagement.Contracts.Services.DtoPatientInfos;

public interface ILoadDtoPatientInformationService
{
    DtoBusinessResultEntities<DtoPatientInformation> LoadByIds(IEnumerable<Guid> patientIds);
    Task<DtoBusinessResultEntities<DtoPatientInformation>> LoadByIdsAsync(IEnumerable<Guid> patientIds, CancellationToken cancellationToken);
}
