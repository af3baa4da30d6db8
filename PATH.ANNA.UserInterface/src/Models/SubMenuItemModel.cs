/*
 * A content item that groups sub-menu navigation entries. Items is created empty in the
 * constructor, and its setter is private, so callers fill the same List instance directly. Being a
 * plain List, adding or removing entries raises no change notification. The more-button mode uses
 * the DevExpress hamburger sub-menu enum.
 */
using System.Collections.Generic;

using DevExpress.Mvvm;
using DevExpress.Xpf.WindowsUI;

namespace QuareVel.ANNA.UserInterface.Models
{
    public class SubMenuItemModel : ContentItemModel
    {
        public SubMenuItemModel(object content)
            : base(content)
        {
            Items = new List<SubMenuNavigationItemModel>();
        }

        public bool IsStandaloneSelection
        {
            get => GetProperty<bool>(() => IsStandaloneSelection);
            set => SetProperty<bool>(() => IsStandaloneSelection, value);
        }

        public HamburgerSubMenuMoreButtonVisibility MoreButtonVisibilityMode
        {
            get => GetProperty<HamburgerSubMenuMoreButtonVisibility>(() => MoreButtonVisibilityMode);
            set => SetProperty<HamburgerSubMenuMoreButtonVisibility>(() => MoreButtonVisibilityMode, value);
        }

        /// <summary>
        /// Never null after construction, because the constructor always assigns a new list.
        /// </summary>
        public List<SubMenuNavigationItemModel> Items { get; private set; }
    }
}
