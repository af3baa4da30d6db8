namespace QuareVel.TestViewer.Common.WindowsForms;

using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;

/// <summary>
/// This Interface publishes useful methods which make it very easy to enable / disable a whole group of UI elements.
/// The layout has to be made by DevExpresses LayoutControl.
/// </summary>
public interface IDevExpressLayoutHelper
{
    /// <summary>
    /// Counterpart of SetControlActive for a single control.
    /// </summary>
    bool IsControlActive(Control control);

    /// <summary>
    /// Disables a single control or enables the control, depending on the "isActive" value.
    /// </summary>
    void SetControlActive(Control control, bool isActive);

    /// <summary>
    /// Disables a single LayoutControlItem or enables it, depending on the "isActive" value.
    /// </summary>
    void SetControlActive(LayoutControlItem layoutControlItem, bool isActive);

    /// <summary>
    /// Removes a layout item from a layout control.
    /// </summary>
    Control RemoveLayoutItem(LayoutControl lc, LayoutControlItem item);

    /// <summary>
    /// Removes a layout item from a layout group.
    /// </summary>
    void RemoveLayoutItem(LayoutGroup lg, LayoutControlItem item);

    /// <summary>
    /// Finds the layout item that hosts the given control, so the whole item can be changed.
    /// </summary>
    LayoutControlItem GetLayoutControlItem(Control control);

    void SetVisible(Control control, bool isVisible);

    void SetReadOnly(IEnumerable<Control> controls, bool isReadOnly);

    void SetReadOnly(Control control, bool isReadOnly);

    /// <summary>
    /// Overload that also applies the given fore and back colours to the read-only control.
    /// </summary>
    void SetReadOnly(Control control, bool isReadOnly, Color foreColor, Color backColor);

    /// <summary>
    /// Removes the data bindings from each field in the list.
    /// </summary>
    void ClearDataBinding(List<BaseEdit> fields);

    /// <summary>
    /// The skin is chosen by its DevExpress skin name.
    /// </summary>
    void ApplySkin(string skinName);
}
