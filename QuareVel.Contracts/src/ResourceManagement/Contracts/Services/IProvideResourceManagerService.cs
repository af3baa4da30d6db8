/*
 * Contract that exposes an array of System.Resources.ResourceManager instances as a read-only
 * property.
 */
using System.Resources;

namespace QuareVel.ResourceManagement.Contracts.Services;

public interface IProvideResourceManagerService
{
    ResourceManager[] ResourceManagers { get; }
}
