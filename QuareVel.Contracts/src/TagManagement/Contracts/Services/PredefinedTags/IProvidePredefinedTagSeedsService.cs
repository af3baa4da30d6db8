/*
 * Contract that supplies the seed PredefinedTag entities as a sequence.
 */
using QuareVel.TagManagement.Model;

namespace QuareVel.TagManagement.Contracts.Services.PredefinedTags;

public interface IProvidePredefinedTagSeedsService
{
    IEnumerable<PredefinedTag> Get();
}
