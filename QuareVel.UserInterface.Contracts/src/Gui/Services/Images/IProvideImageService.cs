namespace QuareVel.UserInterface.Contracts.Gui.Services.Images;

/// <summary>
/// Turns stored image bytes into the image type of a UI technology.
/// </summary>
public interface IProvideImageService<out T>
{
    T Get(byte[] imageData);
}
