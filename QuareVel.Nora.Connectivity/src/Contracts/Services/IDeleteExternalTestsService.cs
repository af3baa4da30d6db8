using System.Collections.Generic;
using QuareVel.Infrastructure.Annotations;
using QuareVel.Nora.Connectivity.Model;

namespace QuareVel.Nora.Connectivity.Contracts.Services
{
    /// <summary>
    /// Disposable contract for removing tests from the external system for the currently opened
    /// patient.
    /// </summary>
    public interface IDeleteExternalTestsService : System.IDisposable
    {
        /// <summary>
        ///     Deletes, if possible, all tests specified in <paramref name="noraTestEntites"/> belonging to the currently opened
        /// patient in the external system.
        /// </summary>
        /// <param name="noraTestEntites">
        ///     Is required. All tests to be deleted.
        /// </param>
        void DeleteTestsOfCurrentPatient([NotNull] IEnumerable<NoraTestEntity> noraTestEntites);

        /// <summary>
        ///     Is true if all tests provided could be deleted, else false.
        /// </summary>
        /// <param name="noraTestEntites">
        ///     Is required. Tests to check.
        /// </param>
        /// <returns></returns>
        bool AreTestsDeleteable(System.Collections.Generic.IEnumerable<NoraTestEntity> noraTestEntites);
    }
}
