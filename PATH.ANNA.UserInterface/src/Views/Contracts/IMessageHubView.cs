using QuareVel.UserInterface.Contracts.Gui.Services;

namespace QuareVel.ANNA.UserInterface.Views.Contracts
{
    /// <summary>
    /// The messages page, shown for ModuleNames.Messages.
    /// </summary>
    public interface IMessageHubView : IProvideStartOperation, IProvideSuspendOperation, IProvidePrepareLogoff
    {
    }
}
