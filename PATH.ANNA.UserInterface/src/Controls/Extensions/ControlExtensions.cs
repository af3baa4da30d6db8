/*
 * Attached boolean flag for elements in a layout control, registered with a default of true; the
 * getter returns false for a null element instead of that default.
 */
using System.Windows;

namespace QuareVel.ANNA.UserInterface.Controls.Extensions
{
    public static class ControlExtensions
    {
        public static readonly DependencyProperty LayoutControlCanHideElementProperty = DependencyProperty.RegisterAttached(
            "LayoutControlCanHideElement",
            typeof(bool), typeof(ControlExtensions), new PropertyMetadata(true));

        public static bool GetLayoutControlCanHideElement(UIElement element)
        {
            return (bool?)element?.GetValue(LayoutControlCanHideElementProperty) ?? false;
        }

        public static void SetLayoutControlCanHideElement(UIElement element, bool value)
        {
            element?.SetValue(LayoutControlCanHideElementProperty, value);
        }
    }
}
