/*
 * Main view that answers whether anything objects to quitting.
 */
namespace QuareVel.ANNA.UserInterface.Views.Contracts
{
    public interface IMainView
    {
        bool AnySystemObjectionToQuit();
    }
}
