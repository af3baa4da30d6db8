/*
 * Declares showing and closing a splash screen and setting its text.
 */
namespace QuareVel.UserInterface.Contracts.Gui.Services.SplashScreens;

public interface ISplashScreenService
{
    void Show();

    void Close();

    void SetText(string text);
}
