using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.Dto.PatientManagement;

namespace QuareVel.DataAccessLayer.Contracts.PatientManagement.Services
{
    /// <summary>
    /// Loads the patients of the work list in the form handed to a device.
    /// </summary>
    public interface ILoadDevicePatientWorkListDataAccessService
    {
        IEnumerable<DtoDevicePatient> Load(int maxNumberOfPatients);
        Task<IEnumerable<DtoDevicePatient>> LoadAsync(int maxNumberOfPatients, CancellationToken cancellationToken);
    }
}
