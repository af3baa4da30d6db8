namespace QuareVel.UserInterface.Contracts.Gui.Services;

public interface IProvideStartOperation
{
    /// <summary>
    /// Returns <see langword="false"/> when the view could not be started.
    /// </summary>
    bool Start(object obj = null);
}
