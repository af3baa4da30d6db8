/*
 * Contract that supplies the seed Site entities as a sequence.
 */
using QuareVel.SiteManagement.Model;

namespace QuareVel.SiteManagement.Contracts.Services;

public interface IProvideSiteSeedsService
{ 
    IEnumerable<Site> Get();
}
