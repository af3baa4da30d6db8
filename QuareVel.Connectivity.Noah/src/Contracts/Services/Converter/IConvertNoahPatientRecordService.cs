/*
 * Contract turning a non-null Noah patient into a Nora patient entity of type T, or null.
 */
using Himsa.Noah.Modules;
using QuareVel.Infrastructure.Annotations;
using QuareVel.Nora.Connectivity.Model;

namespace QuareVel.Connectivity.Noah.Contracts.Services.Converter
{
    public interface IConvertNoahPatientRecordService<out T> where T : NoraPatientEntity
    {
        [CanBeNull]
        T ConvertPatientFromNoah([NotNull] Patient noahPatient);
    }
}
