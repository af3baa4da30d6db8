/*
 * Contract returning the current Noah patient, which may be null.
 */
using Himsa.Noah.Modules;
using QuareVel.Infrastructure.Annotations;

namespace QuareVel.Connectivity.Noah.Contracts.Services
{
    public interface IProvideCurrentNoahPatientService
    {
        [CanBeNull]
        Patient GetCurrentPatient();
    }
}
