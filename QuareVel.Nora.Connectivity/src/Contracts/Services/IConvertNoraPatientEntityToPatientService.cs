using QuareVel.Infrastructure.Annotations;
using QuareVel.Nora.Connectivity.Model;
using QuareVel.PatientManagement.Model;

namespace QuareVel.Nora.Connectivity.Contracts.Services
{
    /// <summary>
    ///     Converts a <see cref="NoraPatientEntity" /> to a <see cref="Patient" />.
    /// </summary>
    public interface IConvertNoraPatientEntityToPatientService
    {
        /// <summary>
        /// Throws on a null entity; the result may still be null.
        /// </summary>
        Patient Convert([NotNull] NoraPatientEntity noraPatientEntity);
    }
}
