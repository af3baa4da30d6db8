/*
 * Declares applying an icon pack taken from a resource manager.
 */
using System.Resources;

namespace QuareVel.UserInterface.Contracts.Gui.Services.Theme;

public interface IApplyApplicationIconPackService
{
    void Apply(ResourceManager resourceManager);
}
