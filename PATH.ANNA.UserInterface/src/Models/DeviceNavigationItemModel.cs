/*
 * A navigation item that adds no members, so only its type sets it apart.
 */
namespace QuareVel.ANNA.UserInterface.Models
{
    public class DeviceNavigationItemModel : NavigationItemModel
    {
        public DeviceNavigationItemModel(object content)
            : base(content)
        {
        }
    }
}
