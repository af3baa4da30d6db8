/*
 * Contract supplying the Noah registration data object; the result is never null.
 */
using Himsa.Noah.Modules;
using QuareVel.Infrastructure.Annotations;

namespace QuareVel.Connectivity.Noah.Contracts.Services
{
    public interface IProvideNoahRegistrationInformationService
    {
        [NotNull]
        RegistrationData Get();
    }
}
