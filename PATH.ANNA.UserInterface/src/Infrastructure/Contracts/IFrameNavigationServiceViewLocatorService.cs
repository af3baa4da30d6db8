using DevExpress.Mvvm.UI;

namespace QuareVel.ANNA.UserInterface.Infrastructure.Contracts
{
    /// <summary>
    /// Finds the view of a module by its name for the main window's frame navigation.
    /// </summary>
    public interface IFrameNavigationServiceViewLocatorService : IViewLocator
    {
    }
}
