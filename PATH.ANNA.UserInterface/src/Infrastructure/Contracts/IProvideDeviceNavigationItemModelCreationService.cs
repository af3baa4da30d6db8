/*
 * Builds a device navigation item model from an image, a main content and a right-hand content.
 */
using System.Windows.Media;
using QuareVel.ANNA.UserInterface.Models;

namespace QuareVel.ANNA.UserInterface.Infrastructure.Contracts
{
    public interface IProvideDeviceNavigationItemModelCreationService
    {
        DeviceNavigationItemModel CreateDeviceNavigationItemModel(ImageSource glyph, object content, object rightContent);
    }
}
