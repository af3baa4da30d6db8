using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.PatientManagement.Model;

namespace QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.NurseryTypes
{
    /// <summary>
    /// Loads nursery types; a <see langword="null"/> <c>isActive</c> loads all of them.
    /// </summary>
    public interface ILoadNurseryTypeDataAccessService
    {
        IEnumerable<NurseryType> Load(bool? isActive);
        Task<IEnumerable<NurseryType>> LoadAsync(bool? isActive, CancellationToken cancellationToken);
    }
}
