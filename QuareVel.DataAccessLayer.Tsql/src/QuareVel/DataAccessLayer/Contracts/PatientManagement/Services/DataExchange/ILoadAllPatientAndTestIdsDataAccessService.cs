using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.Dto.AudiologyTestManagement;

namespace QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.DataExchange
{
    /// <summary>
    /// Loads the ids of all patients, each with its screening test ids.
    /// </summary>
    public interface ILoadAllPatientAndTestIdsDataAccessService
    {
        IEnumerable<DtoPatientIdWithOptionalAudiologyTestId> Load();
        Task<IEnumerable<DtoPatientIdWithOptionalAudiologyTestId>> LoadAsync(CancellationToken cancellationToken);
    }
}
