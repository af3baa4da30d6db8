using System.Threading;
using System.Threading.Tasks;
using QuareVel.Infrastructure.Annotations;
using QuareVel.Nora.Connectivity.Model;

namespace QuareVel.Nora.Connectivity.Contracts.Services
{
    /// <summary>
    ///     Provides the patient information for the patient that is currently opened in an external system.
    /// </summary>
    public interface IProvideExternalPatientService : System.IDisposable
    {
        /// <summary>
        /// Gets the currently opened patient in the external system. If no patient is in the system opened, <s>null</s> is returned.
        /// </summary>
        /// <returns></returns>
        [CanBeNull] NoraPatientEntity GetCurrentPatient();

        /// <summary>
        /// Gets the currently opened patient in the external system asynchronously. If no patient is in the system opened, <s>null</s> is returned.
        /// </summary>
        /// <returns></returns>
        [CanBeNull] Task<NoraPatientEntity> GetCurrentPatientAsync(CancellationToken cancellationToken);
    }
}
