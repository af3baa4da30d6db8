/*
 * A content item for a ribbon button. Because the argument is cast with "as string", any
 * non-string content ends up as null in both Content and the name.
 */
using DevExpress.Mvvm;

namespace QuareVel.ANNA.UserInterface.Models
{
    public class RibbonBarButtonItem : ContentItemModel
    {
        public RibbonBarButtonItem(object content)
            : base(content as string)
        {
        }
    }
}
