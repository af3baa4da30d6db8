/*
 * Lists the application's cultures and checks whether a given culture code is supported.
 */
using System.Globalization;

namespace QuareVel.ApplicationManagement.Contracts.Services
{
    public interface IProvideApplicationCultureInformationService
    {
        IEnumerable<CultureInfo> Get();

        bool IsSupportedCulture(string cultureCode);
    }
}
