/*
 * A named glyph item with a separate Caption and a WPF UserControl held directly as its View,
 * rather than resolved by name.
 */
using System.Windows.Controls;
using DevExpress.Mvvm;

namespace QuareVel.ANNA.UserInterface.Models
{
    public class NavigationBarItemModel : GlyphItemModel
    {
        public NavigationBarItemModel(string name)
            : base(name)
        {
        }

        public string Caption
        {
            get => GetProperty<string>(() => Caption);
            set => SetProperty<string>(() => Caption, value);
        }

        public UserControl View
        {
            get => GetProperty<UserControl>(() => View);
            set => SetProperty<UserControl>(() => View, value);
        }
    }
}
