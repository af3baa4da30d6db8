/*
 * Adds a settable site name to the site identifier inherited from IProvideSiteInformation.
 */
using QuareVel.InstrumentManagement.Contracts.Model;

namespace QuareVel.InstrumentManagement.Contracts
{
    public interface IProvideExtendedSiteInformation : IProvideSiteInformation
    {
        string SiteName { get; set; }
    }
}
