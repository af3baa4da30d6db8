/*
 * Declares a single hook for preparing a logoff.
 */
namespace QuareVel.UserInterface.Contracts.Gui.Services;

public interface IProvidePrepareLogoff
{
    void PrepareLogoff();
}
