using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.Dto.AudiologyTestManagement;

namespace QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.DataExchange
{
    /// <summary>
    /// Loads the given patient ids, each with its test ids.
    /// </summary>
    public interface ILoadSelectedPatientAndTestIdsDataAccessService
    {
        IEnumerable<DtoPatientIdWithOptionalAudiologyTestId> Load(IEnumerable<Guid> patientIds);
        Task<IEnumerable<DtoPatientIdWithOptionalAudiologyTestId>> LoadAsync(IEnumerable<Guid> patientIds, CancellationToken cancellationToken);
    }
}
