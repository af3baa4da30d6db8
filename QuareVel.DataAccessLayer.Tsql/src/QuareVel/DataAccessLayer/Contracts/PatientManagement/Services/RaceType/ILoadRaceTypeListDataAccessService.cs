using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.RaceType
{
    /// <summary>
    /// Loads race types; a <see langword="null"/> <c>isActive</c> loads all of them.
    /// </summary>
    public interface ILoadRaceTypeListDataAccessService
    {
        IEnumerable<QuareVel.PatientManagement.Model.RaceType> LoadRaceTypes(bool? isActive);
        Task<IEnumerable<QuareVel.PatientManagement.Model.RaceType>> LoadRaceTypesAsync(bool? isActive, CancellationToken cancellationToken);
    }
}
