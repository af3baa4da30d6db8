/*
 * Makes the layout control build a LayoutControlControllerEx in place of its default controller.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.LayoutControl;

namespace QuareVel.ANNA.UserInterface.Controls;

public class AnnaLayoutControl : LayoutControl
{
    protected override PanelControllerBase CreateController()
        => new LayoutControlControllerEx(this);
}
