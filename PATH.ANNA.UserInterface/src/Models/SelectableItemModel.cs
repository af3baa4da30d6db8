/*
 * A content item with selection state. The constructor sets SelectOnClick to false and
 * ShowSelectionIndicator to true, and IsSelected starts as false. All three are change-notifying
 * properties, so a binding can override these defaults after construction.
 */
using DevExpress.Mvvm;

namespace QuareVel.ANNA.UserInterface.Models
{
    public class SelectableItemModel : ContentItemModel
    {
        public SelectableItemModel(object content)
            : base(content)
        {
            // These defaults apply to every subclass, such as the navigation items, unless they
            // are set again after construction.
            SelectOnClick = false;
            ShowSelectionIndicator = true;
        }

        public bool IsSelected
        {
            get => GetProperty<bool>(() => IsSelected);
            set => SetProperty<bool>(() => IsSelected, value);
        }

        public bool SelectOnClick
        {
            get => GetProperty<bool>(() => SelectOnClick);
            set => SetProperty<bool>(() => SelectOnClick, value);
        }

        public bool ShowSelectionIndicator
        {
            get => GetProperty<bool>(() => ShowSelectionIndicator);
            set => SetProperty<bool>(() => ShowSelectionIndicator, value);
        }
    }
}
