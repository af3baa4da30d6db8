/*
 * Searches a WPF visual tree below a given object for descendants of a requested type, either all
 * of them or only framework elements with a given name, and can swap the control template of the
 * first named control found. The walk is depth-first and pre-order, and it applies templates on
 * the way down, so the search includes content produced by control templates. Enumeration is lazy,
 * so the tree is only walked as the caller iterates.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace QuareVel.Nora
{
    public static class DependencyObjectExtensions
    {
        public static IEnumerable<T> FindVisualChildren<T>(this DependencyObject depObj) where T : DependencyObject
        {
            if(depObj == null)
            {
                yield break;
            }

            if (depObj is FrameworkElement element)
            {
                // Building the template first means a control whose template has not yet been
                // applied still exposes its template-generated children to the child count below.
                element.ApplyTemplate();
            }

            var childrenCount = VisualTreeHelper.GetChildrenCount(depObj);

            for (var i = 0; i < childrenCount; i++)
            {
                var child = VisualTreeHelper.GetChild(depObj, i);

                // A matching child is yielded before any of its descendants, and the recursion
                // below runs whether or not the child itself matched.
                if (child is T requestedObject)
                {
                    yield return requestedObject;
                }

                foreach (var childOfChild in FindVisualChildren<T>(child))
                {
                    yield return childOfChild;
                }
            }
        }

        public static IEnumerable<FrameworkElement> FindVisualChildrenByName(this DependencyObject depObj, string childName)
        {
            if (depObj == null)
            {
                yield break;
            }
            
            var children = depObj.FindVisualChildren<FrameworkElement>().Where(c => c.Name == childName);

            foreach (var child in children)
            {
                if(child != null)
                {
                    yield return child;   
                }

                foreach (var nested in FindVisualChildrenByName(child, childName))
                {
                    if (!nested.Equals(child))
                    {
                        yield return nested;
                    }
                }
            }
        }

        public static void ReplaceVisualChildTemplateByName(
            this DependencyObject depObj,
            string childName,
            ControlTemplate template)
        {
            // Only the first match in pre-order is changed, and a null start object or a missing
            // name leaves everything as it was.
            var foundChild = depObj?.FindVisualChildren<Control>().FirstOrDefault(c => c.Name == childName);
            if(foundChild != null)
            {
                foundChild.Template = template;
            }
        }
    }
}
