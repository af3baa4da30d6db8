/*
 * A bottom-bar navigation item that can also show a badge and a flyout. All state lives in
 * change-notifying properties read through GetProperty and written through SetProperty. The only
 * logic is in BadgeContent: setting it also decides whether the badge is shown. The flyout
 * content, command and command parameter are simply stored for binding.
 */
using System.Windows.Input;

using DevExpress.Mvvm;

using QuareVel.ANNA.UserInterface.Contracts.Application.ViewModel;

namespace QuareVel.ANNA.UserInterface.Models
{
    public class BadgeBottomBarNavigationItemModel : BottomBarNavigationItemModel, IBadgeBottomBarNavigationItemModel
    {
        public BadgeBottomBarNavigationItemModel(string name)
            : base(name)
        {
        }

        public bool ShowBadge
        {
            get => GetProperty<bool>(() => ShowBadge);
            set => SetProperty<bool>(() => ShowBadge, value);
        }

        public object BadgeContent
        {
            get => GetProperty<object>(() => BadgeContent);
            // Any value set directly on ShowBadge is overwritten the next time BadgeContent is
            // assigned.
            set
            {
                SetProperty<object>(() => BadgeContent, value);
                // Only a boxed int greater than zero shows the badge. For example, 3 gives true,
                // while 0, -1, null and the string "3" all give false.
                ShowBadge = (value is int intValue) && intValue > 0;
            }
        }

        public bool FlyoutOpen
        {
            get => GetProperty<bool>(() => FlyoutOpen);
            set => SetProperty<bool>(() => FlyoutOpen, value);
        }

        public object FlyoutContent
        {
            get => GetProperty<object>(() => FlyoutContent);
            set => SetProperty<object>(() => FlyoutContent, value);
        }

        public ICommand FlyoutCommand
        {
            get => GetProperty<ICommand>(() => FlyoutCommand);
            set => SetProperty<ICommand>(() => FlyoutCommand, value);
        }

        public object FlyoutCommandParameter
        {
            get => GetProperty<object>(() => FlyoutCommandParameter);
            set => SetProperty<object>(() => FlyoutCommandParameter, value);
        }
    }
}
