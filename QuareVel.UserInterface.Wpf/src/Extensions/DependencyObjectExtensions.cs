using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace QuareVel.UserInterface.Wpf.Extensions;

public static class DependencyObjectExtensions
{
    /// <summary>
    /// All visual descendants of type T, depth first in child order; a match's own children are
    /// searched too.
    /// </summary>
    public static IEnumerable<T> FindVisualChildren<T>(this DependencyObject? dependencyObject) where T : DependencyObject
    {
        if (dependencyObject is null)
        {
            yield break;
        }

        // Applying the template first makes template parts part of the visual tree.
        (dependencyObject as FrameworkElement)?.ApplyTemplate();

        int childrenCount = VisualTreeHelper.GetChildrenCount(dependencyObject);
        for (int i = 0; i < childrenCount; i++)
        {
            DependencyObject child = VisualTreeHelper.GetChild(dependencyObject, i);
            if (child is T match)
            {
                yield return match;
            }

            foreach (T descendant in FindVisualChildren<T>(child))
            {
                yield return descendant;
            }
        }
    }
}
