/*
 * Defines how a patient's tests are written into an external system's data model, given the
 * NoraPatientEntity they belong to.
 */
using System.Collections.Generic;
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.Infrastructure.Annotations;
using QuareVel.Nora.Connectivity.Model;

namespace QuareVel.Nora.Connectivity.Contracts.Services
{
    /// <summary>
    ///     Stores tests in another system's data model.
    /// </summary>
    public interface IStoreTestsExternallyService
    {
        /// <summary>
        /// Both arguments are marked NotNull, and implementations receive the tests as
        /// ITestInformation items.
        /// </summary>
        void StorePatientTests([NotNull] NoraPatientEntity noraPatientEntity,
            [NotNull] IEnumerable<ITestInformation> patientTests);
    }
}
