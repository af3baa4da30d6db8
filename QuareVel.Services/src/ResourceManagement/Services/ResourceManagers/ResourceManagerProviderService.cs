using System;
using System.Linq;
using System.Resources;
using QuareVel.ResourceManagement.Contracts.Services;

namespace QuareVel.ResourceManagement.Services.ResourceManagers;

/// <summary>
///     The provider service that provides resource managers.
/// </summary>
public class ResourceManagerProviderService : IProvideResourceManagerService
{
    /// <summary>
    ///     Constructs a <see cref="ResourceManagerProviderService" />.
    /// </summary>
    /// <param name="resourceManagers">The array of resource managers to be provided, must not be null or empty.</param>
    /// <exception cref="ArgumentNullException">If <paramref name="resourceManagers" /> is null.</exception>
    /// <exception cref="ArgumentOutOfRangeException">If <paramref name="resourceManagers" /> is empty.</exception>
    public ResourceManagerProviderService(ResourceManager[] resourceManagers)
    {
        if (resourceManagers == null)
        {
            throw new ArgumentNullException(nameof(resourceManagers));
        }
        // An empty array is rejected so the static resource service always has at least one
        // manager to query.
        if (resourceManagers.Any() == false)
        {
            throw new ArgumentOutOfRangeException(nameof(resourceManagers));
        }

        // The array is stored by reference; its order sets the lookup priority between managers.
        this.ResourceManagers = resourceManagers;
    }

    /// <summary>
    ///     Gets the array of resource managers.
    /// </summary>
    public ResourceManager[] ResourceManagers { get; }
}
