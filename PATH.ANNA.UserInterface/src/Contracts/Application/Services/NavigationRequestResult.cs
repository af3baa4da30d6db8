/*
 * The outcomes a navigation request reports back to its caller, which compares against these four
 * named values.
 */
namespace QuareVel.ANNA.UserInterface.Contracts.Application.Services;

public enum NavigationRequestResult
{
    Success,
    IsAlreadyCurrentView,
    NavigationSetupFailure,
    NavigationCompleted
}
