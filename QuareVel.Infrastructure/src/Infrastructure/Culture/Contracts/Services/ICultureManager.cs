/*
 * Contract for setting a CultureInfo and reading back the current UI culture.
 */
namespace QuareVel.Infrastructure.Culture.Contracts.Services {
    using System.Globalization;


    public interface ICultureManager {
        void SetCulture(CultureInfo cultureToSet);
        CultureInfo GetCurrentUICulture();
    }
}
