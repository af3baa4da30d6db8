using QuareVel.UserInterface.Contracts.Gui.Services;

namespace QuareVel.ANNA.UserInterface.Views.Contracts
{
    /// <summary>
    /// The about page, shown for ModuleNames.About; one view is registered per branding.
    /// </summary>
    public interface IAboutView : IProvideStartOperation, IProvideSuspendOperation
    {
    }
}
