/*
 * Contract for storing a race type, blocking or awaitable with cancellation.
 */
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.RaceType
{
    /// <summary>
    /// Adds a race type.
    /// </summary>
    public interface IAddRaceTypeDataAccessService
    {
        /// <summary>
        /// Named in full because a bare RaceType here resolves to the enclosing namespace, not the
        /// model class.
        /// </summary>
        void AddRaceType(QuareVel.PatientManagement.Model.RaceType raceType);
        Task AddRaceTypeAsync(QuareVel.PatientManagement.Model.RaceType raceType, CancellationToken cancellationToken);
    }
}
