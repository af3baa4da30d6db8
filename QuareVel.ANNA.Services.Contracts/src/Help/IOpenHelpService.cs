/*
 * TryOpenHelp tries to open help and returns whether it succeeded.
 */
namespace QuareVel.ANNA.Services.Contracts.Help;

public interface IOpenHelpService
{
    bool TryOpenHelp();
}
