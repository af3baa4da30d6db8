/*
 * A navigation item that adds no members to NavigationItemModel, so only its type sets it apart.
 */
namespace QuareVel.ANNA.UserInterface.Models
{
    public class DataExchangeNavigationItemModel : NavigationItemModel
    {
        public DataExchangeNavigationItemModel(object content)
            : base(content)
        {
        }
    }
}
