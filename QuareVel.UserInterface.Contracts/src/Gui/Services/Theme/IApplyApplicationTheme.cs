/*
 * Declares applying a theme, either plainly or from a branding value of type T.
 */
namespace QuareVel.UserInterface.Contracts.Gui.Services.Theme;

public interface IApplyApplicationTheme
{
    void Apply();
}

public interface IApplyApplicationTheme<in T>
{
    void Apply(T branding);
}
