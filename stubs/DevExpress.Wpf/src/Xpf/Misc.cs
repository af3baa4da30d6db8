// Plain stand-in for DevExpress (WPF docking, navigation bar, property grid): the controls the views declare, built on plain WPF.
using System.Collections;
using System.Windows;
using System.Windows.Controls;

namespace DevExpress.Xpf.Docking
{
    public class DockLayoutManager : ContentControl
    {
    }
}

namespace DevExpress.Xpf.Navigation
{
    public class OfficeNavigationBar : ItemsControl
    {
    }
}

namespace DevExpress.Xpf.PropertyGrid
{
    /// <summary>
    /// This stub draws no rows and raises CustomExpand only through RaiseCustomExpand, unlike the
    /// library grid, which lists SelectedObject's properties.
    /// </summary>
    public class PropertyGridControl : Control
    {
        public object? SelectedObject { get; set; }

        public event CustomExpandEventHandler? CustomExpand;

        protected void RaiseCustomExpand(CustomExpandEventArgs args) => CustomExpand?.Invoke(this, args);
    }

    public delegate void CustomExpandEventHandler(object sender, CustomExpandEventArgs args);

    public class CustomExpandEventArgs : RoutedEventArgs
    {
        public CustomExpandEventArgs(RowData row, bool isExpanded)
        {
            Row = row;
            IsExpanded = isExpanded;
        }

        public RowData? Row { get; }

        public bool IsExpanded { get; set; }

        public bool IsInitializing { get; set; }
    }

    public class RowData
    {
        public string? FullPath { get; set; }

        public bool HasPropertyDefinition { get; set; }
    }
}
