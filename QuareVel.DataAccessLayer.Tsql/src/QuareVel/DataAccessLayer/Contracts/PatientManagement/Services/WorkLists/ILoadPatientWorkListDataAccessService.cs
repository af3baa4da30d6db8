/*
 * Contract for reading the work list as device patient DTOs, blocking or awaitable.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.Dto.PatientManagement;

namespace QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.WorkLists
{
    /// <summary>
    /// Loads the patients on the work list.
    /// </summary>
    public interface ILoadPatientWorkListDataAccessService
    {
        /// <summary>
        /// The cap defaults to 1000 when the caller omits it.
        /// </summary>
        IEnumerable<DtoDevicePatient> Get(int maxWorkListItems = 1000);
        /// <summary>
        /// The token comes before the cap because optional parameters must come last.
        /// </summary>
        Task<IEnumerable<DtoDevicePatient>> GetAsync(CancellationToken cancellationToken, int maxWorkListItems = 1000);
    }
}
