using QuareVel.ResourceManagement.Model;

namespace QuareVel.DataLayer.Contracts.Services.ResourceManagement;

/// <summary>
/// Reads every stored resource translation, of all resource sets and cultures.
/// </summary>
public interface ILoadResourceTranslationsDataAccessService
{
    IEnumerable<ResourceTranslation> Get();
}
