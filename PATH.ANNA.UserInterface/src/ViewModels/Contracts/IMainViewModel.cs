/*
 * Main view model that answers whether anything objects to quitting.
 */
namespace QuareVel.ANNA.UserInterface.ViewModels.Contracts
{
    public interface IMainViewModel
    {
        bool AnySystemObjectionToQuit();
    }
}
