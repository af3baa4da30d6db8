/*
 * Narrows which layout items may be moved to the available-items list during customization. Each
 * requested item is checked by a recursive rule, and only the items that pass are handed to the
 * base implementation.
 */
using System.Windows;

using DevExpress.Xpf.Core;
using DevExpress.Xpf.LayoutControl;

using QuareVel.ANNA.UserInterface.Controls.Extensions;

namespace QuareVel.ANNA.UserInterface.Controls;

public class LayoutControlCustomizationControllerEx : LayoutControlCustomizationController
{
    public LayoutControlCustomizationControllerEx(LayoutControlController controller)
        : base(controller)
    {
    }

    protected override void MoveItemsToAvailableItems(FrameworkElements items)
    {
        if (items is null)
        {
            return;
        }

        // Items that fail the check are dropped from the move without any notice, while the
        // remaining items are still moved.
        FrameworkElements allowedElements = new FrameworkElements();
        foreach (FrameworkElement item in items)
        {
            if (AllowHide(item))
            {
                allowedElements.Add(item);
            }
        }

        base.MoveItemsToAvailableItems(allowedElements);
    }

    private bool AllowHide(FrameworkElement? item)
    {
        if (item is null)
        {
            return false;
        }

        LayoutItem? layoutItem = item as LayoutItem;
        // Hiding requires the attached LayoutControlCanHideElement value to be exactly true; an
        // unset or null value blocks it. An item marked IsRequired is also kept in place.
        if (item.GetValue(ControlExtensions.LayoutControlCanHideElementProperty) as bool? != true || layoutItem?.IsRequired == true)
        {
            return false;
        }

        // A group passes only if every logical child passes, checked recursively. One non-hideable
        // descendant blocks the whole group, while an empty group is allowed.
        if (item is LayoutGroup groupContainer)
        {
            FrameworkElements children = groupContainer.GetLogicalChildren(false) ?? new();
            foreach (FrameworkElement child in children)
            {
                if (!AllowHide(child))
                {
                    return false;
                }
            }
        }

        return true;
    }
}
