/*
 * Contract for changing a stored race type, blocking or awaitable with cancellation.
 */
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.RaceType
{
    /// <summary>
    /// Changes a race type.
    /// </summary>
    public interface IChangeRaceTypeDataAccessService
    {
        /// <summary>
        /// Fully qualified because within this namespace a bare RaceType names the namespace, not
        /// the model class.
        /// </summary>
        void ChangeRaceType(QuareVel.PatientManagement.Model.RaceType raceType);
        Task ChangeRaceTypeAsync(QuareVel.PatientManagement.Model.RaceType raceType, CancellationToken cancellationToken);
    }
}
