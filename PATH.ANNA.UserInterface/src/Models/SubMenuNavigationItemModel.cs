/*
 * A navigation entry inside a sub-menu that can also carry preview content. The two-argument
 * constructor sets PreviewContent, and the other leaves it null. ShowInPreview and ShowMark start
 * as false and are only stored for binding.
 */
namespace QuareVel.ANNA.UserInterface.Models
{
    public class SubMenuNavigationItemModel : NavigationItemModel
    {
        public SubMenuNavigationItemModel(object content)
            : base(content)
        {
        }

        public SubMenuNavigationItemModel(object content, object previewContent)
            : base(content)
        {
            // Set after the base constructor, which has already derived the name and Content from
            // the first argument.
            PreviewContent = previewContent;
        }

        public object PreviewContent
        {
            get => GetProperty<object>(() => PreviewContent);
            set => SetProperty<object>(() => PreviewContent, value);
        }

        public bool ShowInPreview
        {
            get => GetProperty<bool>(() => ShowInPreview);
            set => SetProperty<bool>(() => ShowInPreview, value);
        }

        public bool ShowMark
        {
            get => GetProperty<bool>(() => ShowMark);
            set => SetProperty<bool>(() => ShowMark, value);
        }
    }
}
