using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.Infrastructure.Annotations;
using QuareVel.Nora.Connectivity.Model;

namespace QuareVel.Nora.Connectivity.Contracts.Services
{
    /// <summary>
    ///     Provides all audiometry tests that belong to the patient that is currently opened in an external system.
    /// </summary>
    public interface IProvideExternalPatientTestsService : System.IDisposable
    {
        /// <summary>
        /// Gets all tests for the patient that is currently opened in the external system. If no patient is opened in the
        /// external system, the returned collection is empty.
        /// </summary>
        /// <returns></returns>
        [NotNull] IEnumerable<NoraTestEntity> GetCurrentPatientTests();

        /// <summary>
        /// Gets all tests for the patient that is currently opened in the external system asynchronously. If no patient is opened
        /// in the external system, the returned collection is empty.
        /// </summary>
        /// <returns></returns>
        [NotNull] Task<IEnumerable<NoraTestEntity>> GetCurrentPatientTestsAsync(CancellationToken cancellationToken);
    }
}
