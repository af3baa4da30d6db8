/*
 * Swaps in LayoutControlCustomizationControllerEx as the customization controller.
 * AnnaLayoutControl creates this controller, which completes the chain to the filtered hiding
 * logic.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.LayoutControl;

namespace QuareVel.ANNA.UserInterface.Controls;

public class LayoutControlControllerEx : LayoutControlController
{
    public LayoutControlControllerEx(ILayoutControl control)
        : base(control)
    { }

    protected override LayoutControlCustomizationController CreateCustomizationController()
        => new LayoutControlCustomizationControllerEx(this);
}
