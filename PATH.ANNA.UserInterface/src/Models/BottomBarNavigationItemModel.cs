/*
 * A named glyph item for the bottom bar that describes where activating it should navigate.
 */
using System;

using DevExpress.Mvvm;

namespace QuareVel.ANNA.UserInterface.Models
{
    public class BottomBarNavigationItemModel : GlyphItemModel
    {
        public BottomBarNavigationItemModel(string name)
            : base(name)
        {
        }

        /// <summary>
        /// A target can be given as a module name or as a Type. The view locator in this document
        /// maps between those two forms through the same mapping list.
        /// </summary>
        public string NavigationTargetName
        {
            get => GetProperty<string>(() => NavigationTargetName);
            set => SetProperty<string>(() => NavigationTargetName, value);
        }

        public Type NavigationTargetType
        {
            get => GetProperty<Type>(() => NavigationTargetType);
            set => SetProperty<Type>(() => NavigationTargetType, value);
        }

        /// <summary>
        /// Carries data for the target view along with the navigation. It is stored as an untyped
        /// object, so the receiver must know its type.
        /// </summary>
        public object NavigationParameter
        {
            get => GetProperty<object>(() => NavigationParameter);
            set => SetProperty<object>(() => NavigationParameter, value);
        }

        public string ToolTip
        {
            get => GetProperty<string>(() => ToolTip);
            set => SetProperty<string>(() => ToolTip, value);
        }
    }
}
