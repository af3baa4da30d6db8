/*
 * A selectable content item that describes a navigation: the target, as a module name or a Type,
 * an untyped parameter for the target view, and extra RightContent shown beside the item. Like the
 * bottom-bar variant, it only stores these values for binding and does nothing when they change.
 */
using System;

using DevExpress.Mvvm;

namespace QuareVel.ANNA.UserInterface.Models
{
    public class NavigationItemModel : SelectableItemModel
    {
        public NavigationItemModel(object content)
            : base(content)
        {
        }

        /// <summary>
        /// Holds the same kind of key that the view locator matches against mapping names. That
        /// match is ordinal, so the casing must agree.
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

        public object NavigationParameter
        {
            get => GetProperty<object>(() => NavigationParameter);
            set => SetProperty<object>(() => NavigationParameter, value);
        }

        /// <summary>
        /// Stored as an object, so it can hold text, a count or a whole view, depending on what the
        /// item template binds.
        /// </summary>
        public object RightContent
        {
            get => GetProperty<object>(() => RightContent);
            set => SetProperty<object>(() => RightContent, value);
        }
    }
}
