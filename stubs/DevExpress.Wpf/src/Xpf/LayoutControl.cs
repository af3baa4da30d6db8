// Plain stand-in for DevExpress (WPF layout control): stacking panels of items whose order and visibility can be saved as XML.
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml;
using DevExpress.Xpf.Core;

namespace DevExpress.Xpf.LayoutControl;

public enum LayoutGroupView
{
    Group,
    GroupBox,
    Tabs,
}

public interface ILayoutControl
{
}

public class PanelControllerBase
{
    public PanelControllerBase(ILayoutControl control)
    {
        Control = control;
    }

    public ILayoutControl Control { get; }
}

public class LayoutControlCustomizationController
{
    public LayoutControlCustomizationController(LayoutControlController controller)
    {
        Controller = controller;
    }

    public LayoutControlController Controller { get; }

    /// <summary>Hides the given items; they can be shown again through customization.</summary>
    protected virtual void MoveItemsToAvailableItems(FrameworkElements items)
    {
        // The items are only collapsed and stay in their panels, whereas the library takes them
        // out of the layout into its list of available items.
        foreach (var item in items)
        {
            item.Visibility = Visibility.Collapsed;
        }
    }
}

public class LayoutControlController : PanelControllerBase
{
    private LayoutControlCustomizationController? _customizationController;

    public LayoutControlController(ILayoutControl control)
        : base(control)
    {
    }

    public LayoutControlCustomizationController CustomizationController => _customizationController ??= CreateCustomizationController();

    protected virtual LayoutControlCustomizationController CreateCustomizationController() => new(this);
}

public class LayoutGroup : StackPanel, ILayoutControl
{
    private PanelControllerBase? _controller;

    /// <summary>
    /// View is only stored here; the group always stacks its children, whereas the library draws a
    /// framed box for GroupBox and puts each child on a tab for Tabs.
    /// </summary>
    public LayoutGroupView View { get; set; }

    protected PanelControllerBase Controller => _controller ??= CreateController();

    /// <summary>The layout items and groups inside this group, with those of nested plain groups if asked.</summary>
    public FrameworkElements GetLogicalChildren(bool visibleOnly)
    {
        var children = new FrameworkElements();
        children.AddRange(Children.OfType<FrameworkElement>().Where(child => !visibleOnly || child.Visibility == Visibility.Visible));
        return children;
    }

    protected virtual PanelControllerBase CreateController() => new LayoutControlController(this);
}

public class LayoutControl : LayoutGroup
{
    /// <summary>Writes the order and visibility of the named items.</summary>
    public void WriteToXML(XmlWriter xml)
    {
        // Only the name and visibility of each child are written; the library's layout XML also
        // holds sizes and other item settings.
        xml.WriteStartElement("LayoutControl");
        WriteChildren(this, xml);
        xml.WriteEndElement();
    }

    /// <summary>Restores the order and visibility that <see cref="WriteToXML"/> wrote.</summary>
    public void ReadFromXML(XmlReader xml)
    {
        var named = new Dictionary<string, FrameworkElement>();
        Collect(this, named);
        var positions = new Dictionary<Panel, int>();
        while (xml.Read())
        {
            if (xml.NodeType != XmlNodeType.Element || xml.Name != "Element" || !named.TryGetValue(xml.GetAttribute("Name") ?? string.Empty, out var element))
            {
                continue;
            }

            element.Visibility = (Visibility)Enum.Parse(typeof(Visibility), xml.GetAttribute("Visibility") ?? nameof(Visibility.Visible));
            if (element.Parent is Panel parent)
            {
                positions.TryGetValue(parent, out var position);
                if (parent.Children.IndexOf(element) != position && position < parent.Children.Count)
                {
                    parent.Children.Remove(element);
                    parent.Children.Insert(position, element);
                }

                positions[parent] = position + 1;
            }
        }
    }

    private static void WriteChildren(Panel panel, XmlWriter xml)
    {
        foreach (var child in panel.Children.OfType<FrameworkElement>())
        {
            xml.WriteStartElement("Element");
            xml.WriteAttributeString("Name", child.Name);
            xml.WriteAttributeString("Visibility", child.Visibility.ToString());
            if (child is LayoutGroup group)
            {
                WriteChildren(group, xml);
            }

            xml.WriteEndElement();
        }
    }

    private static void Collect(Panel panel, Dictionary<string, FrameworkElement> named)
    {
        foreach (var child in panel.Children.OfType<FrameworkElement>())
        {
            if (!string.IsNullOrEmpty(child.Name))
            {
                named[child.Name] = child;
            }

            if (child is LayoutGroup group)
            {
                Collect(group, named);
            }
        }
    }
}

public class LayoutItem : ContentControl
{
    public bool IsRequired { get; set; }
}
