namespace QuareVel.ApplicationManagement.Services;

using System.Collections.Generic;
using Contracts.Services;
using Internationalization;

/// <summary>
///     The application country list provider service.
/// </summary>
internal class ApplicationCountryListProviderService : IProvideApplicationCountryListService
{
    /// <summary>
    ///     The get.
    /// </summary>
    /// <returns>
    ///     The <see cref="IEnumerable{Country}" />.
    /// </returns>
    public IEnumerable<Country> Get()
    {
        // Every call returns the same shared list from Country, with no filtering per branding.
        return Country.List;
    }
}
