using System.Drawing;

namespace QuareVel.ANNA.UserInterface.ViewModels.Contracts
{
    /// <summary>
    /// What the about page shows: the application's title and version and the two logos.
    /// </summary>
    public interface IAboutViewModel
    {
        string ApplicationTitle { get; }
        string ApplicationVersion { get; }
        Image ManufacturerLogo { get; }
        Image BrandingLogo { get; }
    }
}
