/*
 * Declares getting the resource manager that holds an icon pack.
 */
using System.Resources;

namespace QuareVel.UserInterface.Contracts.Gui.Services.Theme;

public interface IProvideIconPackService
{
    ResourceManager GetResourceManager();
}
