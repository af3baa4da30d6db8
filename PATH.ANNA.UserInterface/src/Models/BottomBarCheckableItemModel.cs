/*
 * A named glyph item for the bottom bar that adds a change-notifying IsChecked flag, which starts
 * as false.
 */
using DevExpress.Mvvm;

namespace QuareVel.ANNA.UserInterface.Models
{
    public class BottomBarCheckableItemModel : GlyphItemModel
    {
        public BottomBarCheckableItemModel(string name)
            : base(name)
        {
        }

        public bool IsChecked
        {
            get => GetProperty<bool>(() => IsChecked);
            set => SetProperty<bool>(() => IsChecked, value);
        }
    }
}
