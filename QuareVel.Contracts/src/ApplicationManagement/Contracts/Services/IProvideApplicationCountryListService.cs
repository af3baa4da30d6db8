/*
 * Supplies the application's country list as an enumerable of Country values.
 */
namespace QuareVel.ApplicationManagement.Contracts.Services
{
    public interface IProvideApplicationCountryListService
    {
        IEnumerable<Internationalization.Country> Get();
    }
}
